/*
 * Shows an element only while the bound Data can afford the configured trade in the configured
 * mode, according to its trade possibility state. Each evaluation records whether refillable funds
 * are involved and sets a one-second timer. When the timer expires, Update calls Refresh only if
 * refillable funds were present at the last evaluation.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.DB.Trading
{
    public class UIDbTradeFundsAvailability<T> : UIAvailability<T>
    {
        [SerializeField] private TradeMode tradeMode;
        [SerializeField] private TradePurchaseOperation tradeOperation;

        private bool lastIsRefillablePresent;
        private float nextUpdateTime;

        public UIDbTradeFundsAvailability()
        {
        }

        protected sealed override bool GetAvailability()
        {
            TradePossibilityState buyState = UIDbTradeHelpers.GetTradePossibilityState(Data, (TradeOperation)tradeOperation, tradeMode, this);

            this.nextUpdateTime = Time.unscaledTime + 1;
            // Without refillable funds, Update stays idle until some other call refreshes the
            // element.
            this.lastIsRefillablePresent = buyState.IsFundsRefillablePresent;

            return buyState.IsFundsAvailable;
        }

        private void Update()
        {
            if (Time.unscaledTime < this.nextUpdateTime)
            {
                return;
            }

            if (this.lastIsRefillablePresent == false)
            {
                return;
            }

            Refresh();
        }
    }
}
