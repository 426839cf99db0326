/*
 * Names the inventory catalog as its own type; it adds no members to IBackendCatalog.
 */
using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.Backend.Inventories
{
    public interface IBackendInventoryCatalog : IBackendCatalog<IBackendInventoryCatalogItem>
    {
    }
}
