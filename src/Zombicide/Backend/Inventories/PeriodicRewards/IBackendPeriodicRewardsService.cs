/*
 * Interface to read a periodic reward's state by label and to claim that reward asynchronously as
 * a transaction.
 */
using RSG;
namespace Selrolor.Zombicide.Backend.Inventories.PeriodicRewards
{
    public interface IBackendPeriodicRewardsService : 
        IBackendInventoryService
    {
        BackendPeriodicRewardsState GetPeriodicRewardState(string label);

        IPromise<IBackendPeriodicRewardsClaimRewardTransaction> ClaimPeriodicReward(string label);
    }
}
