/*
 * Transaction type for mutable-item updates; it adds nothing to BackendInventoryChanges and
 * defaults to pessimistic mode, as the other transaction classes here do.
 */
namespace Selrolor.Zombicide.Backend.Inventories.MutableItems
{
    public class BackendMutableItemsUpdateOperation : BackendInventoryChanges, IBackendMutableItemsUpdateOperation
    {
        public BackendMutableItemsUpdateOperation(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
