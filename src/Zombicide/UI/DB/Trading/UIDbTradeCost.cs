/*
 * Formats a trade price into the text view using four arguments: the price's currency count, the
 * amount of that currency held, the update duration, and the time until a refillable currency is
 * ready. Either time can be replaced by a ready text once it reaches zero. On install it
 * subscribes to change notifications from the price's currency. Update re-runs Refresh once per
 * second while a refillable currency is involved or the trade is pending. The text can also be
 * tinted when the amount held is below the price.
 */
using System;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.UI.Constants;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.Zombicide.UI.DB.Trading
{
    public class UIDbTradeCost<T> : UITextView<T>
    {
        public UIDbTradeCost()
        {

        }

        [SerializeField] private TradeMode tradeMode;
        [SerializeField] private TradeOperation tradeOperation;

        /// <summary>
        /// Localization key whose text replaces the refill time once that time reaches zero; its
        /// {0} receives the zero TimeSpan.
        /// </summary>
        [SerializeField] private string refillableReadyText;
        [SerializeField] private string updateReadyText;
        /// <summary>
        /// When set, the text takes FUNDS_UNAVAILABLE_COLOR while the player holds less currency
        /// than the price.
        /// </summary>
        [SerializeField] private bool trackFundsAvailability = true;

        /// <summary>
        /// Color captured on the first tinted Refresh so it can be restored later; null until then.
        /// </summary>
        private Color? originalColor;
        private bool lastIsRefillablePresent;
        private TradeStatus lastStatus;
        private float nextUpdateTime;

        /// <summary>
        /// Kept so that uninstall unsubscribes the same currency object, even if the price has
        /// changed since install.
        /// </summary>
        private ICurrency trackedCurrency;

        protected override void OnInstall(T value)
        {
            base.OnInstall(value);

            IPrice buyPrice = UIDbTradeHelpers.GetPrice(Data, tradeOperation, tradeMode, this);

            this.trackedCurrency = buyPrice?.Currency;
            AddSender(this.trackedCurrency as INotifyPropertyChanged); // We need to check a state of this currency
        }

        protected override void OnUninstall(T value)
        {
            base.OnUninstall(value);

            RemoveSender(this.trackedCurrency as INotifyPropertyChanged); // We need to check a state of this currency
            this.trackedCurrency = null;
        }

        public override void Refresh()
        {
            if (UIText != null)
            {
                IPrice buyPrice = UIDbTradeHelpers.GetPrice(Data, tradeOperation, tradeMode, this);
                // Sets the one-second deadline that Update waits for.
                this.nextUpdateTime = Time.unscaledTime + 1;
                this.lastStatus = UIDbTradeHelpers.GetTradeState(Data, tradeOperation).Status;
                this.lastIsRefillablePresent = buyPrice != null && buyPrice.IsRefillablePresent;
                ICurrency currency = buyPrice?.Currency;
                int currencyTotalCount = buyPrice != null ? buyPrice.Count : 0;
                // A Speedup with zero duration and zero count still shows a cost of 1. Funds
                // tracking then compares against 1, so a player holding 0 sees the unavailable
                // color.
                if(buyPrice != null && tradeMode == TradeMode.Speedup && buyPrice.Currency != null && buyPrice.UpdateDuration == 0 && currencyTotalCount == 0) // Hack / Cheat for client use: It's always required at least 1 element of currency for Speedup action, in the case of 0 until this fail for non refillable tickets and all UI can't help for this actions.
                {
                    currencyTotalCount = 1;
                }

                int currencyPersonalCount = currency != null ? currency.Count : 0;

                // Durations arrive in seconds: 90 becomes a TimeSpan of 1:30.
                TimeSpan updateDuration = new TimeSpan((buyPrice != null ? buyPrice.UpdateDuration : 0) * System.TimeSpan.TicksPerSecond);
                TimeSpan refillableReadyTime = new TimeSpan((buyPrice != null ? buyPrice.RefillableReadyTime : 0) * System.TimeSpan.TicksPerSecond);

                // With a ready text set and a duration of zero or less, the localized text is
                // used. Otherwise the TimeSpan itself goes to the view's own format string.
                object updateDurationObj = updateDuration.Ticks <= 0 && !string.IsNullOrEmpty(this.updateReadyText) ? string.Format(LocalizationManager.Localize(this.updateReadyText, null), updateDuration) : updateDuration;
                object refillableReadyTimeObj = refillableReadyTime.Ticks <= 0 && !string.IsNullOrEmpty(this.refillableReadyText) ? string.Format(LocalizationManager.Localize(this.refillableReadyText, null), refillableReadyTime) : refillableReadyTime;

                UIText.Format(UINumbersConverter.Convert(currencyTotalCount),
                              UINumbersConverter.Convert(currencyPersonalCount),
                              updateDurationObj,
                              refillableReadyTimeObj);

                if(this.trackFundsAvailability)
                {
                    // ?? keeps the first captured color, so a later Refresh never records the
                    // unavailable color as the original.
                    this.originalColor = this.originalColor ?? UIText.color;

                    // Funds are enough when there is no price or currency, or when the total does
                    // not exceed holdings. For example, a price of 50 against 30 held fails.
                    bool enoughCoins = buyPrice == null || currency == null || currencyTotalCount <= currency.Count;
                    this.UIText.color = enoughCoins ? this.originalColor.Value : UITradingConstants.FUNDS_UNAVAILABLE_COLOR;
                }
            }
        }

        private void Update()
        {
            if(Time.unscaledTime < this.nextUpdateTime)
            {
                return;
            }

            // When nothing refills and no trade is pending, the timer alone never triggers
            // Refresh.
            if(this.lastIsRefillablePresent == false && this.lastStatus != TradeStatus.Pending)
            {
                return;
            }

            Refresh();
        }
    }
}
