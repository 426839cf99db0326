namespace Selrolor.Zombicide.Backend.Inventories.PeriodicRewards
{
    /// <summary>
    /// Claim of the reward of a periodic reward: the rewards of the claimed day.
    /// </summary>
    public class BackendPeriodicRewardsClaimRewardTransaction : BackendInventoryChanges, IBackendPeriodicRewardsClaimRewardTransaction
    {
        public BackendPeriodicRewardsClaimRewardTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
