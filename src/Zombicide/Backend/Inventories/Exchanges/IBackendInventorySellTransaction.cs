namespace Selrolor.Zombicide.Backend.Inventories.Exchanges
{
    /// <summary>
    /// Result of selling an item: the items given away and the price received.
    /// </summary>
    public interface IBackendInventorySellTransaction : IBackendInventoryChanges
    {
    }
}
