/*
 * Transaction type for direct modifications; it adds nothing to BackendInventoryChanges except a
 * default of the pessimistic mode.
 */
namespace Selrolor.Zombicide.Backend.Inventories.DirectModifications
{
    public class BackendInventoryDirectModifyTransaction : BackendInventoryChanges, IBackendInventoryDirectModifyTransaction
    {
        public BackendInventoryDirectModifyTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
