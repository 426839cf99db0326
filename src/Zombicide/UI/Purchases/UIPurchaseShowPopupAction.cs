/*
 * Opens the promo pack window for the bound purchase and hands the purchase, its UI layout and its
 * rewards to the window's child views. With Enqueue set, the window is queued and filled once it
 * actually opens; otherwise it opens now and is filled straight after.
 */
using Selrolor.Zombicide.Backend.Purchases;
using UnityEngine;
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Purchases
{
	public class UIPurchaseShowPopupAction : UIAction<IBackendPurchase>
	{
        [SerializeField] private bool enqueue;

        public bool Enqueue
        {
            get { return enqueue; }
            set { enqueue = value; }
        }

        #region Private methods

        /// <summary>
        /// Installs the data under three types, so child views bound to the purchase, to its layout
        /// or to rewardable data each receive it.
        /// </summary>
        private void InstallInChildren(UIWindowComponent window, IBackendPurchase value)
        {
            UIContainer<IBackendPurchase>.InstallInChildren(window.gameObject, value);
            UIContainer<IBackendUILayoutPromopack>.InstallInChildren(window.gameObject, value != null ? value.UILayout : null);
            UIContainer<IRewardable>.InstallInChildren(window.gameObject, value);
        }

        #endregion

		#region Overrides of UIAction

		public override void Execute()
		{
		    if(Data == null)
		    {
		        return;
		    }

            var window = UIWindowsManager.Instance != null
                ? UIWindowsManager.Instance.GetWindow(UIWindowID.promopack)
                : null;

		    if(enqueue)
		    {
                // Copied into a local so the deferred callback fills the window with this purchase
                // even if Data changes before the window opens.
                var purchase = Data;

                window.Enqueue().Done(openedWindow => InstallInChildren(openedWindow, purchase));
		    }
            else
            {
                window.Open();

                InstallInChildren(window, Data);
            }
		}

		#endregion
	}
}
