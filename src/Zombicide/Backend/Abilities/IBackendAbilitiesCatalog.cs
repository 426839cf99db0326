/*
 * Contract for the abilities catalog: a generic catalog of abilities that can also be initialized.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Abilities
{
    public interface IBackendAbilitiesCatalog :
        IBackendCatalogGeneric<IAbility>,
        IInitializable
    {
    }
}
