/*
 * Transaction created by BackendRefillService.Refill to carry produced counts; it adds no members
 * and passes the operation mode to its base.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Refilling
{
    public class BackendRefillTransaction : BackendInventoryChanges, IBackendRefillTransaction
    {
        public BackendRefillTransaction(IBackendInventoryStorage inventoryStorage, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
            : base(inventoryStorage, transactionMode)
        {
        }
    }
}
