using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// A key-value storage of a catalog of storages of its kind.
    /// </summary>
    public interface IBackendKeyValueStorage<TCatalog, TItem> :
        IBackendKeyValueStorage, IBackendCatalogItem<TCatalog>
        where TCatalog : IBackendCatalog
        where TItem : IBackendKeyValueStorage
    {
    }
}
