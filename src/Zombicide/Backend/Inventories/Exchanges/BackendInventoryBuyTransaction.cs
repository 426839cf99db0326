namespace Selrolor.Zombicide.Backend.Inventories.Exchanges
{
    /// <summary>
    /// Buying of an item: the price paid and the items received.
    /// </summary>
    public class BackendInventoryBuyTransaction : BackendInventoryChanges, IBackendInventoryBuyTransaction
    {
        public BackendInventoryBuyTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
