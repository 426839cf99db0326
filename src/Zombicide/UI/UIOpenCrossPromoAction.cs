/*
 * Action that shows the more-games popup of the Zenject-injected CrossPromoView.
 */
using RentaBex.CrossPromo.Plugin.View;
using UnityEngine;
using Zenject;

namespace Selrolor.Zombicide.UI {

    public class UIOpenCrossPromoAction : UIAction
    {
        private const string CROSS_PROMO_ID = "crosspromo";

        /// <summary>
        /// Execution uses this without a null check, so injection must have happened first.
        /// </summary>
        [Inject()]
        private CrossPromoView crossPromoView;
        
        protected override void Execution() {          
            crossPromoView.ShowMoreGamesPopup();
        }
    }
}
