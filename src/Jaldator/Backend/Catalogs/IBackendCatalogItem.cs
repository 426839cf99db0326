using Selrolor.Jaldator.Backend.Types;

namespace Selrolor.Jaldator.Backend.Catalogs
{
    public interface IBackendCatalogItem<TCatalog> : IBackendCatalogItem
        where TCatalog : IBackendCatalog
    {
        TCatalog Parent { get; }
    }
}
