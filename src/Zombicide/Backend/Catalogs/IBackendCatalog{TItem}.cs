/*
 * Limits the generic catalog contract to items that are IBackendCatalogItem.
 */
namespace Selrolor.Zombicide.Backend.Catalogs
{
    public interface IBackendCatalog<TItem> : IBackendCatalogGeneric<TItem>
        where TItem : IBackendCatalogItem
    {
    }
}
