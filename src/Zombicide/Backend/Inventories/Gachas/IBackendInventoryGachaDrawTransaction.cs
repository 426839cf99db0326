/*
 * Marker interface for gacha draw transactions; it declares no members.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Gachas
{
    public interface IBackendInventoryGachaDrawTransaction : IBackendInventoryChanges
    {
    }
}
