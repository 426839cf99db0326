using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Catalogs
{
    /// <summary>
    /// A catalog that reports the changes of its items (the property name is the changed item's id).
    /// </summary>
    public interface IBackendReactiveCatalog<TItem> : IBackendCatalog<TItem>, INotifyPropertyChanged
        where TItem : IBackendCatalogItem
    {
    }
}
