/*
 * Closes the generic purchase cost view over IBackendPurchase and adds nothing.
 */
using Selrolor.Zombicide.Backend.Purchases;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI.Purchases
{
    public class UIPurchaseCost : UIDbPurchaseCost<IBackendPurchase>
    {
    }
}
