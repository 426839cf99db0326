/*
 * Slot updates reuse the shared inventory-changes behaviour unchanged, passing the storage and a
 * transaction mode to the base class, with pessimistic as the default.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Slots
{
    public class BackendSlotsUpdateOperation : BackendInventoryChanges, IBackendSlotsUpdateOperation
    {
        public BackendSlotsUpdateOperation(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
