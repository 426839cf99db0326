/*
 * Marker interface that extends IBackendInventoryChanges without adding any members of its own.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Blocking
{
    public interface IBackendInventoryCountTypeChangeTransaction : IBackendInventoryChanges
    {
    }
}
