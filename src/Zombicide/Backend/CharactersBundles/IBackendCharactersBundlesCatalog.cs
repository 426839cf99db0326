using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.CharactersBundles
{
    /// <summary>
    /// Catalog of the bundles of two survivors sold together by id.
    /// </summary>
    public interface IBackendCharactersBundlesCatalog :
        IBackendCatalogGeneric<ICharactersBundle>,
        IInitializable
    {
    }
}
