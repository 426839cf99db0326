/*
 * Starts an in-app purchase of the installed bundle's IapId through the backend IAP service. Does
 * nothing when no bundle is installed.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Purchases
{
    public class UIPurchaseBundleAction : UIAction<ICharactersBundle>
    {
        protected override void Execution()
        {
            if (Data == null)
            {
                return;
            }

            Singleton<BackendManager>.Instance.Data.IAP.PurchaseProduct(Data.IapId, true);
        }
    }
}
