namespace Selrolor.Zombicide.Backend.Inventories.Refilling
{
    /// <summary>
    /// Refill: the items produced or refilled since the last refill.
    /// </summary>
    public class BackendRefillTransaction : BackendInventoryChanges, IBackendRefillTransaction
    {
        public BackendRefillTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
