/*
 * Exchanges this currency for other items at rates read from its content. The cost in this
 * currency is the requested quantity divided by the target's rate, rounded up. The exchange itself
 * is one direct inventory modification that names the target with its quantity and this currency
 * with its cost. Inventory changes whose property name is this currency's Id are re-raised as a
 * general PropertyChanged of this object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using RSG;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend
{
    public class BackendCurrencyExchangable : BackendEntity, IExchangable
    {
        #region Constants

        private const string CONTENT_KEY_FOR_EXCHANGE_RATES = "exchange_rates";

        #endregion

        #region Fields

        private readonly BackendData backendData;

        /// <summary>
        /// Rates keyed by target id. A target with no positive rate cannot be exchanged.
        /// </summary>
        private readonly IDictionary<string, object> exchangeRates;

        #endregion

        #region Constructors

        public BackendCurrencyExchangable(BaseResource serverItem, BackendData backendData)
            : base(serverItem)
        {
            this.backendData = backendData;
            this.exchangeRates = BackendHelpers.GetDictionarySafely(BackendHelpers.GetContentSafely(serverItem), CONTENT_KEY_FOR_EXCHANGE_RATES) ?? new Dictionary<string, object>();
            if (backendData != null && backendData.Inventory != null)
            {
                // The subscription is made only when both backend data and its inventory exist at
                // construction.
                backendData.Inventory.PropertyChanged += this.OnInventoryPropertyChanged;
            }
        }

        #endregion

        #region IExchangable

        public IPromise<IBackendInventoryChanges> Exchange(string exchangeFor, int quantity)
        {
            int price = this.GetExchangePriceCount(exchangeFor, quantity);
            // A negative price means no usable rate. A quantity of 0 or less is refused even
            // though its price would be 0.
            if (price < 0 || quantity <= 0)
            {
                return Promise<IBackendInventoryChanges>.Rejected(new InvalidOperationException(string.Format("Exchange of {{{0}}} to {{{1}}} is unavailable", this.Id, exchangeFor)));
            }
            if (this.backendData == null || this.backendData.Inventory == null)
            {
                return Promise<IBackendInventoryChanges>.Rejected(new InvalidOperationException("Inventory is not defined"));
            }

            // The Then turns the modification's result into a resolved promise of inventory
            // changes.
            return this.backendData.Inventory.DirectModification.ModifyFromInventory(
                    new[] { new KeyValuePair<string, uint>(exchangeFor, (uint)quantity) },
                    new[] { new KeyValuePair<string, uint>(this.Id, (uint)price) })
                .Then(Promise<IBackendInventoryChanges>.Resolved);
        }

        public IPrice GetExchangePrice(string exchangeFor, int quantity)
        {
            int price = this.GetExchangePriceCount(exchangeFor, quantity);
            // Null when there is no usable rate or no backend data. The price checks its amounts
            // against the inventory and the currency list.
            return price >= 0 && this.backendData != null
                ? (IPrice)new BackendPrice(new Dictionary<string, uint> { { this.Id, (uint)price } }, this.backendData.Inventory, this.backendData.Currencies)
                : null;
        }

        public TradePossibilityState GetExchangePossibilityState(string exchangeFor, int quantity)
        {
            IPrice price = this.GetExchangePrice(exchangeFor, quantity);
            return price != null ? TradePossibilityState.FromBuyPrice(price) : TradePossibilityState.unavailable;
        }

        #endregion

        /// <summary>
        /// Example: rate 2.5 and quantity 6 give 6 / 2.5 = 2.4, rounded up to 3. A missing, zero or
        /// negative rate gives -1.
        /// </summary>
        private int GetExchangePriceCount(string exchangeFor, int quantity)
        {
            decimal? rate = BackendHelpers.GetDecimalSafely(this.exchangeRates, exchangeFor ?? string.Empty);
            if (!rate.HasValue || rate.Value <= 0)
            {
                return -1;
            }
            return (int)Math.Ceiling(Math.Max(quantity, 0) / rate.Value);
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnInventoryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e != null && string.Equals(e.PropertyName, this.Id) && this.PropertyChanged != null)
            {
                // An empty property name tells listeners that every property may have changed.
                this.PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
            }
        }

        #endregion
    }
}
