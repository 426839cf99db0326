/*
 * A key-value storage that is also an IBackendCatalogItem of its catalog type, TCatalog.
 */
using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.Backend
{
    public interface IBackendKeyValueStorage<TCatalog, TItem> :
        IBackendKeyValueStorage, IBackendCatalogItem<TCatalog>
        where TCatalog : IBackendCatalog
        where TItem : IBackendKeyValueStorage
    {
    }
}
