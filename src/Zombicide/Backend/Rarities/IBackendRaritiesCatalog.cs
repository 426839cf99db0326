/*
 * Declares the rarities catalog as an initializable generic catalog of rarities.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Rarities
{
    public interface IBackendRaritiesCatalog :
        IBackendCatalogGeneric<IRarity>,
        IInitializable
    {
    }
}
