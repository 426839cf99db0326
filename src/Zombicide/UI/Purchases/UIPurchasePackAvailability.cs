/*
 * Re-evaluates about once per second of real time whether the bound purchase pack is available, so
 * the view follows availability that opens or closes over time.
 */
using Selrolor.Zombicide.Backend.Purchases;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Purchases
{
	public class UIPurchasePackAvailability : UIAvailability<IBackendPurchase>
	{
		#region Fields

		private float _nextUpdateTime;

		#endregion

		#region Overrides of UIAvailability

		protected override bool GetAvailability()
		{
            // Update's once-per-second throttle depends on this time stamp, so the stamp is reset
            // every time availability is computed.
            _nextUpdateTime = Time.unscaledTime + 1f;

			return Data != null && Data.GetPurchasePackStatus().IsAvaliable;
		}

		#endregion

		#region Unity events

        private void Update()
        {
            if(Time.unscaledTime < _nextUpdateTime)
            {
                return;
            }

			Refresh();
        }

		#endregion

	}
}
