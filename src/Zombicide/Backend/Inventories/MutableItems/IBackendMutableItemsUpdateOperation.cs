namespace Selrolor.Zombicide.Backend.Inventories.MutableItems
{
    /// <summary>
    /// Result of an update of the properties of a mutable item.
    /// </summary>
    public interface IBackendMutableItemsUpdateOperation : IBackendInventoryChanges
    {
    }
}
