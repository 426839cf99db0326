/*
 * Declares a catalog of ICharactersBundle items that is also initializable; it adds no members.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.CharactersBundles
{
    public interface IBackendCharactersBundlesCatalog :
        IBackendCatalogGeneric<ICharactersBundle>,
        IInitializable
    {
    }
}
