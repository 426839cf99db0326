/*
 * Catalog of UI layout promopacks that is also initializable; adds no members.
 */
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.UI
{
    public interface IBackendUILayoutPromopacksCatalog :
        IBackendCatalogGeneric<IBackendUILayoutPromopack>,
        IInitializable
    {
    }
}
