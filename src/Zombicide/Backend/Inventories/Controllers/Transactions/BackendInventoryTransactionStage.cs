/*
 * Transaction stages with one bit each: Begined=1, Written=2, Commited=4, Rollbacked=8.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Controllers.Transactions
{
    public enum BackendInventoryTransactionStage
    {
        Undefined   = 0,
        Begined     = 1 << 0,
        Written     = 1 << 1,
        Commited    = 1 << 2,
        Rollbacked  = 1 << 3,
    }
}
