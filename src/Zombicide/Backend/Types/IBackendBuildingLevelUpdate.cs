using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Refilling;

namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// A building level as an update: bought to build or upgrade the building, refilled while it produces.
    /// </summary>
    public interface IBackendBuildingLevelUpdate :
        IBackendBuildingLevel,
        IUpdate,
        IBackendRefillable
    {
        IBackendInventory Inventory { get; }
    }
}
