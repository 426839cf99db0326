/*
 * Transaction created by BackendPeriodicRewardsService.ClaimPeriodicReward for one claim; it adds
 * no members to BackendInventoryChanges and defaults to pessimistic mode.
 */
namespace Selrolor.Zombicide.Backend.Inventories.PeriodicRewards
{
    public class BackendPeriodicRewardsClaimRewardTransaction : BackendInventoryChanges, IBackendPeriodicRewardsClaimRewardTransaction
    {
        public BackendPeriodicRewardsClaimRewardTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
