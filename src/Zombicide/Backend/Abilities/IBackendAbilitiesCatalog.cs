using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Abilities
{
    /// <summary>
    /// Catalog of the survivors' abilities by id.
    /// </summary>
    public interface IBackendAbilitiesCatalog :
        IBackendCatalogGeneric<IAbility>,
        IInitializable
    {
    }
}
