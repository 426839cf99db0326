/*
 * Declares the purchase catalog as reactive, enumerable as a collection of purchases, and
 * initializable.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Purchases
{
    public interface IBackendPurchasesCatalog :
        IBackendReactiveCatalog<IBackendPurchase>,
        ICollection<IBackendPurchase>,
        IInitializable
    {
    }
}
