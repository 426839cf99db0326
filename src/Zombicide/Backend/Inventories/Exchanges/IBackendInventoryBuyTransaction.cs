namespace Selrolor.Zombicide.Backend.Inventories.Exchanges
{
    /// <summary>
    /// Result of buying an item: the price paid and the items received.
    /// </summary>
    public interface IBackendInventoryBuyTransaction : IBackendInventoryChanges
    {
    }
}
