namespace Selrolor.Zombicide.Backend.Inventories.Blocking
{
    /// <summary>
    /// Result of moving item counts from one count type to another (e.g. free to blocked).
    /// </summary>
    public interface IBackendInventoryCountTypeChangeTransaction : IBackendInventoryChanges
    {
    }
}
