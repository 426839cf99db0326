/*
 * A building catalog item that can be bought, refilled, traded and held in an inventory. It
 * exposes its current level and static info.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Buildings;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Inventories.Refilling;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IBackendBuilding :
        IBackendCatalogItem<IBackendBuildingsCatalog>,
        IBuyable,
        IBackendRefillable,
        IEntity,
        IInInventory,
        ITradable,
        INotifyPropertyChanged
    {
        IBackendBuildingLevel Level { get; }
        IBackendBuildingStaticInfo StaticInfo { get; }
    }
}
