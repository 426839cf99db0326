/*
 * Marker interface for direct-modification transactions; it declares no members.
 */
namespace Selrolor.Zombicide.Backend.Inventories.DirectModifications
{
    public interface IBackendInventoryDirectModifyTransaction : IBackendInventoryChanges
    {
    }
}
