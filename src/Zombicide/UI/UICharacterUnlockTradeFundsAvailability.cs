using UnityEngine;
using UnityEngine.Events;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;
using System;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// On each refresh, including on enable, invokes onAvailable or onUnavailable depending on
    /// whether the owned amount of the buy-price currency covers the price in the chosen trade
    /// mode.
    /// </summary>
    public class UICharacterUnlockTradeFundsAvailability : UIView<IBackendCharacter>
    {
        [SerializeField]
        private TradeMode tradeMode;
        [SerializeField]
        private UnityEvent onAvailable;
        [SerializeField]
        private UnityEvent onUnavailable;

        protected override bool IsRefreshableOnEnable()
        {
            return true;
        }

        private IPrice GetPrice(TradeMode tradeMode)
        {
            return Data?.GetBuyPrice(tradeMode);
        }

        private bool GetPropertyAvalability()
        {
            IPrice price = GetPrice(tradeMode);

            // Owning exactly the price counts as available: price 30 with 30 owned is available,
            // but 29 is not. Missing data, price or currency counts as unavailable.
            return price!=null && price.Currency!=null && !(price.Currency.Count < price.Count);
        }

        public bool IsAvailable
        {
            get
            {
                return GetPropertyAvalability();
            }
        }

        public override void Refresh()
        {
            var unityEvent = IsAvailable ? onAvailable : onUnavailable;

            unityEvent.Invoke();
        }
    }
}
