using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.UI
{
    /// <summary>
    /// Catalog of the layouts of the promotion packs' windows by id.
    /// </summary>
    public interface IBackendUILayoutPromopacksCatalog :
        IBackendCatalogGeneric<IBackendUILayoutPromopack>,
        IInitializable
    {
    }
}
