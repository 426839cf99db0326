/*
 * Marker interface that types refill transactions over IBackendInventoryChanges.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Refilling
{
    public interface IBackendRefillTransaction : IBackendInventoryChanges
    {
    }
}
