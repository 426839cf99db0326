namespace Selrolor.Zombicide.Backend.Inventories.Achievements
{
    /// <summary>
    /// Update of achievements (progress, completion, reset or reward claim): the rewards received, if any.
    /// </summary>
    public class BackendUpdateAchievementProgressTransaction : BackendInventoryChanges, IBackendUpdateAchievementProgressTransaction
    {
        public BackendUpdateAchievementProgressTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
