/*
 * Shows or hides an element depending on whether the bound Data, read as IBackendRefillable, has
 * at least one produced item. Anything that is not refillable counts as unavailable. Refresh
 * records the result and sets a one-second timer. Once that timer has passed, Update checks
 * availability again and calls Refresh only when the answer differs.
 */
using Selrolor.Zombicide.Backend.Inventories.Refilling;
using UnityEngine;

namespace Selrolor.Zombicide.UI.DB.Inventories.Refilling
{
    public class UIDbRefillAvailability<T> : UIAvailability<T>
    {
        /// <summary>
        /// Result from the last Refresh, which Update compares against to detect a change.
        /// </summary>
        protected bool lastRefreshStatus;
        protected float nextUpdateTime;

        public UIDbRefillAvailability()
        {
        }

        public override void Refresh()
        {
            base.Refresh();

            this.lastRefreshStatus = GetAvailability();
            // Only Refresh moves this deadline; Update never resets it.
            this.nextUpdateTime = Time.unscaledTime + 1;
        }

        protected override bool GetAvailability()
        {
            IBackendRefillable refillable = Data as IBackendRefillable;

            return refillable != null && refillable.GetRefillStatus().ProducedCount > 0;
        }


        private void Update()
        {
            if(Time.unscaledTime < this.nextUpdateTime)
            {
                return;
            }

            bool refreshStatus = GetAvailability();

            if(refreshStatus != this.lastRefreshStatus)
            {
                Refresh();
            }
        }
    }
}
