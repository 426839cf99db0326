/*
 * Test action that picks one promopack layout at random from the backend catalog, installs it into
 * the promopack window's children, and then opens that window.
 */
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UIPromopackRandomTestOpenPopupAction : UIAction
    {
        /// <summary>
        /// Overrides Execute itself rather than Execution.
        /// </summary>
        public override void Execute() {
            var promopackCatalog = Singleton<BackendManager>.Instance.Data.UILayoutPromopacks;
            var windowsManager = UIWindowsManager.Instance;
            var promopackPopup = windowsManager.GetWindow(UIWindowID.promopack);
            // Ordering by Random.value shuffles the catalog entries. FirstOrDefault takes one
            // entry, and Value is its layout.
            var promopackFirst = promopackCatalog.OrderBy(n => Random.value).FirstOrDefault().Value;

            UIContainer<IBackendUILayoutPromopack>.InstallInChildren(promopackPopup.gameObject, promopackFirst);
            promopackPopup.Open();
        }
    }
}
