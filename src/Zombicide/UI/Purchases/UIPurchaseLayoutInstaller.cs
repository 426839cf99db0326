/*
 * Installer whose Refresh passes the purchase's UILayout, or null when there is no purchase, to
 * promopack layout containers in its children.
 */
using Selrolor.Zombicide.Backend.Purchases;
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.UI.Purchases {
    public class UIPurchaseLayoutInstaller : UIInstaller<IBackendPurchase> {

        public override void Refresh() {
            UIContainer<IBackendUILayoutPromopack>.InstallInChildren(gameObject, Data?.UILayout);
        }
    }
}
