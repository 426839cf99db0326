using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Rarities
{
    /// <summary>
    /// Catalog of the rarities by id.
    /// </summary>
    public interface IBackendRaritiesCatalog :
        IBackendCatalogGeneric<IRarity>,
        IInitializable
    {
    }
}
