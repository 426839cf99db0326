using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Catalogs
{
    /// <summary>
    /// An item of a catalog, identified in it by its id.
    /// </summary>
    public interface IBackendCatalogItem : IId
    {
    }
}
