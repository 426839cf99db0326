namespace Selrolor.Zombicide.Backend.Inventories.Blocking
{
    /// <summary>
    /// Move of item counts from one count type to another (e.g. free to blocked).
    /// </summary>
    public class BackendInventoryCountTypeChangeTransaction : BackendInventoryChanges, IBackendInventoryCountTypeChangeTransaction
    {
        public BackendInventoryCountTypeChangeTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
