/*
 * Transaction mode for the inventory; Pessimistic comes first, so it is the zero default.
 */
namespace Selrolor.Zombicide.Backend.Inventories
{
    public enum BackendInventoryOperationMode
    {
        Pessimistic,
        Optimistic,
    }
}
