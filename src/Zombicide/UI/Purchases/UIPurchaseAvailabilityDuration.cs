/*
 * Text view that shows a purchase's remaining availability duration as a timer. It re-renders
 * itself about once per second of unscaled time.
 */
using Selrolor.Zombicide.Backend.Purchases;
using UnityEngine;
using Selrolor.Zombicide.UI.Constants;

namespace Selrolor.Zombicide.UI.Purchases
{
    public class UIPurchaseAvailabilityDuration : UITextView<IBackendPurchase>
    {
        private float _nextUpdateTime = 0;

        public override void Refresh()
        {
            // The next update is scheduled before the null check, so without data Update still
            // calls Refresh once per second.
            _nextUpdateTime = Time.unscaledTime + 1.0f;

            if (Data == null)
            {
                return;
            }

            UIText.Format(UITimersConstants.GetTimerFormat(Data?.GetPurchasePackStatus().AvailabilityDuration ?? 0));
        }

        private void Update()
        {
            // Unscaled time keeps the countdown ticking even when Time.timeScale is 0.
            if (Time.unscaledTime < _nextUpdateTime)
            {
                return;
            }

            Refresh();
        }
    }
}
