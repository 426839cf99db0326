namespace Selrolor.Jaldator.Backend.Inventories
{
    public enum BackendInventoryOperationMode
    {
        Pessimistic,
        Optimistic,
    }
}
