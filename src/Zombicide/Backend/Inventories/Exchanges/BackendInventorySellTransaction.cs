/*
 * Marker transaction type with no members of its own. It forwards the storage and the operation
 * mode, Pessimistic by default, to the BackendInventoryChanges constructor.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Exchanges
{
    public class BackendInventorySellTransaction : BackendInventoryChanges, IBackendInventorySellTransaction
    {
        public BackendInventorySellTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
