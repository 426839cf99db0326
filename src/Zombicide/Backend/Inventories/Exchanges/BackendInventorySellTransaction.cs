namespace Selrolor.Zombicide.Backend.Inventories.Exchanges
{
    /// <summary>
    /// Selling of an item: the items given away and the price received.
    /// </summary>
    public class BackendInventorySellTransaction : BackendInventoryChanges, IBackendInventorySellTransaction
    {
        public BackendInventorySellTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
