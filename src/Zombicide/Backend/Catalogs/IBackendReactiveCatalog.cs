using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Catalogs
{
    // PropertyChanged names the changed item's id.
    public interface IBackendReactiveCatalog<TItem> : IBackendCatalog<TItem>, INotifyPropertyChanged
        where TItem : IBackendCatalogItem
    {
    }
}
