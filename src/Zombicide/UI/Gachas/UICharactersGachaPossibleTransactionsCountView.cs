/*
 * Badge that counts the installed gachas the user can buy now, either with regular funds or
 * because held currency covers the instant price. Installing a list registers every gacha as a
 * sender, and destroying the view removes all senders. Each count schedules the next check one
 * second later. From then on, Update refreshes about once a second, but only after some gacha has
 * reported refillable funds.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Gachas;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Gachas
{
    public class UICharactersGachaPossibleTransactionsCountView : UINotificationBubbleView<IList<IBackendGachasCatalogItem>>
    {
        private float _nextUpdateTime;
        private bool _lastIsRefillablePresent;

        protected override void OnInstall(IList<IBackendGachasCatalogItem> value)
        {
            base.OnInstall(value);
            if (value != null)
            {
                foreach (var item in value)
                {
                    AddSender(item);
                }
            }
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            RemoveAllSenders();
        }

        protected override int GetNotificationNumber()
        {
            var number = 0;
            if (Data == null)
            {
                return number;
            }

            foreach (var item in Data)
            {
                var state = item.GetBuyPossibilityState(TradeMode.Regular);
                // The flag only ever turns on, so once any gacha has reported refillable funds,
                // the periodic refresh keeps running.
                _lastIsRefillablePresent = _lastIsRefillablePresent || state.IsFundsRefillablePresent;
                if (state.IsFundsAvailable)
                {
                    number++;
                }
                else
                {
                    var instantPrice = item.GetBuyPrice(TradeMode.Instant);
                    // Example: 50 of the currency held against an instant price of 40 counts the
                    // gacha, even without regular funds.
                    if (instantPrice != null && instantPrice.Currency.Count >= instantPrice.Count)
                    {
                        number++;
                    }
                }
            }

            // The one-second gap is measured in unscaled time, so pausing through timeScale does
            // not stop it.
            _nextUpdateTime = Time.unscaledTime + 1.0f;
            return number;
        }

        private void Update()
        {
            if (Time.unscaledTime < _nextUpdateTime)
            {
                return;
            }

            if (!_lastIsRefillablePresent)
            {
                return;
            }
            Refresh();
        }
    }
}
