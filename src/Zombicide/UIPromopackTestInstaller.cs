/*
 * On each enable, installs the backend promopack layout stored under the key up_promo_pack_common
 * into the promopack layout containers among this object's children.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide
{
    public class UIPromopackTestInstaller : MonoBehaviour
    {
        private void OnEnable()
        {
          UIContainer<IBackendUILayoutPromopack>.InstallInChildren(this, Singleton<BackendManager>.Instance.Data.UILayoutPromopacks["up_promo_pack_common"]);


        }
    }
}
