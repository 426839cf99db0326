using System.ComponentModel;
using Selrolor.Jaldator.Backend.Catalogs;
using Selrolor.Jaldator.Backend.Types;

namespace Selrolor.Jaldator.Backend.Gachas
{
    public interface IBackendGachasCatalogItem : IBuyable, ITradable, IEntity, INotifyPropertyChanged, IBackendCatalogItem<IBackendGachasCatalog>
    {
        int Order { get; }
        BackendGachasCatalogItemRewardsStatistic GetRewardsStatistic();
    }
}
