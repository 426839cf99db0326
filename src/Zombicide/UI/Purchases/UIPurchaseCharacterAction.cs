/*
 * Starts an in-app purchase of the installed character's StaticInfo.IapId through the backend IAP
 * service. Does nothing without a character.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Purchases
{
    public class UIPurchaseCharacterAction : UIAction<IBackendCharacter>
    {
        protected override void Execution()
        {
            if (Data == null)
            {
                return;
            }

            Singleton<BackendManager>.Instance.Data.IAP.PurchaseProduct(Data.StaticInfo.IapId, true);
        }
    }
}
