/*
 * Declares an initializable catalog of IClass items with no members of its own.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Classes
{
    public interface IBackendClassesCatalog :
        IBackendCatalogGeneric<IClass>,
        IInitializable
    {
    }
}
