/*
 * A gacha offer that can be bought and traded, raises change notifications, knows its parent
 * catalog, carries an Order value and reports min and max reward counts.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Gachas
{
    public interface IBackendGachasCatalogItem : IBuyable, ITradable, IEntity, INotifyPropertyChanged, IBackendCatalogItem<IBackendGachasCatalog>
    {
        int Order { get; }
        BackendGachasCatalogItemRewardsStatistic GetRewardsStatistic();
    }
}
