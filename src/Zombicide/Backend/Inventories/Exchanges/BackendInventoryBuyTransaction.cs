/*
 * Marker transaction type with no members of its own. It forwards the storage and the operation
 * mode, Pessimistic by default, to the BackendInventoryChanges constructor.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Exchanges
{
    public class BackendInventoryBuyTransaction : BackendInventoryChanges, IBackendInventoryBuyTransaction
    {
        public BackendInventoryBuyTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
