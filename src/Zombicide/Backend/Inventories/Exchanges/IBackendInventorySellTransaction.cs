/*
 * Marker interface that extends IBackendInventoryChanges without adding any members of its own.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Exchanges
{
    public interface IBackendInventorySellTransaction : IBackendInventoryChanges
    {
    }
}
