/*
 * Marker interface that extends IBackendInventoryChanges without adding any members of its own.
 */
namespace Selrolor.Zombicide.Backend.Inventories.PeriodicRewards
{
    public interface IBackendPeriodicRewardsClaimRewardTransaction : IBackendInventoryChanges
    {
    }
}
