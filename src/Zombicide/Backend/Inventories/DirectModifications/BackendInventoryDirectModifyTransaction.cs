namespace Selrolor.Zombicide.Backend.Inventories.DirectModifications
{
    /// <summary>
    /// Direct modification of the inventory (items added or removed without a price).
    /// </summary>
    public class BackendInventoryDirectModifyTransaction : BackendInventoryChanges, IBackendInventoryDirectModifyTransaction
    {
        public BackendInventoryDirectModifyTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
