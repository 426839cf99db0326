namespace Selrolor.Zombicide.Backend.Inventories.Refilling
{
    /// <summary>
    /// Result of a refill: the items produced or refilled since the last refill.
    /// </summary>
    public interface IBackendRefillTransaction : IBackendInventoryChanges
    {
    }
}
