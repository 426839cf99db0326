/*
 * Installer for a single backend purchase, with no logic of its own.
 */
using Selrolor.Zombicide.Backend.Purchases;

namespace Selrolor.Zombicide.UI.Purchases
{
    public sealed class UIPurchaseInstaller : UIInstaller<IBackendPurchase>
    {
    }
}
