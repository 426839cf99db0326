/*
 * Catalog item that also exposes the catalog it belongs to, typed as TCatalog.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Catalogs
{
    public interface IBackendCatalogItem<TCatalog> : IBackendCatalogItem
        where TCatalog : IBackendCatalog
    {
        TCatalog Parent { get; }
    }
}
