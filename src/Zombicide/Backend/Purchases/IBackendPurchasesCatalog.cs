using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Purchases
{
    /// <summary>
    /// Catalog of the in-game purchases (packs) by id, also a collection of the purchases; reports their changes.
    /// </summary>
    public interface IBackendPurchasesCatalog :
        IBackendReactiveCatalog<IBackendPurchase>,
        ICollection<IBackendPurchase>,
        IInitializable
    {
    }
}
