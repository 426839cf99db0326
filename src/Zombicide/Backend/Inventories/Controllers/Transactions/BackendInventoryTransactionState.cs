/*
 * Mutable value snapshot of a transaction: applied and pending flags plus its stage.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Controllers.Transactions
{
    public struct BackendInventoryTransactionState
    {
        public bool IsApplied;
        public bool IsPending;
        public BackendInventoryTransactionStage Stage;
    }
}
