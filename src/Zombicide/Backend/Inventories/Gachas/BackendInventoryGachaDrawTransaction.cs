/*
 * Transaction type for gacha draws; it adds nothing to BackendInventoryChanges except a default of
 * the pessimistic mode.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Gachas
{
    public class BackendInventoryGachaDrawTransaction : BackendInventoryChanges, IBackendInventoryGachaDrawTransaction
    {
        public BackendInventoryGachaDrawTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
