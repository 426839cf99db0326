/*
 * Shows an element only when the bound Data's price, for the configured purchase operation and
 * mode, reports its currency as present. With no price, the element is unavailable.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.DB.Trading
{
    public class UIDbTradeCurrencyPresentAvailability<T> : UIAvailability<T>
    {
        [SerializeField] private TradeMode tradeMode;
        [SerializeField] private TradePurchaseOperation tradeOperation;

        public UIDbTradeCurrencyPresentAvailability()
        {
        }

        protected sealed override bool GetAvailability()
        {
            // The enum cast maps by underlying value, so each TradePurchaseOperation must share
            // its number with the matching TradeOperation.
            IPrice buyPrice = UIDbTradeHelpers.GetPrice(Data, (TradeOperation)tradeOperation, tradeMode, this);

            return buyPrice != null ? buyPrice.IsCurrencyPresent : false;
        }

    }
}
