/*
 * Carries achievement claims and progress updates. It defaults to the Pessimistic mode, which
 * Perform applies as an atomic transaction rather than a deferred one.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Achievements
{
    public class BackendUpdateAchievementProgressTransaction : BackendInventoryChanges, IBackendUpdateAchievementProgressTransaction
    {
        public BackendUpdateAchievementProgressTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
