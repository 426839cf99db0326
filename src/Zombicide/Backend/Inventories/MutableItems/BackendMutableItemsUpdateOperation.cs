namespace Selrolor.Zombicide.Backend.Inventories.MutableItems
{
    /// <summary>
    /// Update of the properties of a mutable item.
    /// </summary>
    public class BackendMutableItemsUpdateOperation : BackendInventoryChanges, IBackendMutableItemsUpdateOperation
    {
        public BackendMutableItemsUpdateOperation(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
