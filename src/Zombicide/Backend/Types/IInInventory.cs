/*
 * Exposes the inventory an item belongs to and whether the item is in it.
 */
using Selrolor.Zombicide.Backend.Inventories;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IInInventory
    {
        IBackendInventory Inventory { get; }
        bool IsInInventory { get; }
    }
}
