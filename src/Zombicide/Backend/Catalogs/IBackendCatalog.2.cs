namespace Selrolor.Zombicide.Backend.Catalogs
{
    /// <summary>
    /// A catalog of catalog items (<see cref="IBackendCatalogItem"/>) by id.
    /// </summary>
    public interface IBackendCatalog<TItem> : IBackendCatalogGeneric<TItem>
        where TItem : IBackendCatalogItem
    {
    }
}
