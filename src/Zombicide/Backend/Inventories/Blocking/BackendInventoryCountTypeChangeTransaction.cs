/*
 * Marker transaction type that adds no members to BackendInventoryChanges. It only forwards the
 * storage and the operation mode, Pessimistic by default, to the base constructor.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Blocking
{
    public class BackendInventoryCountTypeChangeTransaction : BackendInventoryChanges, IBackendInventoryCountTypeChangeTransaction
    {
        public BackendInventoryCountTypeChangeTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
