namespace Selrolor.Zombicide.Backend.Inventories.Slots
{
    /// <summary>
    /// Update of the slots (which inventory items are put in which slot).
    /// </summary>
    public class BackendSlotsUpdateOperation : BackendInventoryChanges, IBackendSlotsUpdateOperation
    {
        public BackendSlotsUpdateOperation(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
