/*
 * A building level update that is also refillable and exposes the inventory it carries.
 */
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Refilling;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IBackendBuildingLevelUpdate :
        IBackendBuildingLevel,
        IUpdate,
        IBackendRefillable
    {
        IBackendInventory Inventory { get; }
    }
}
