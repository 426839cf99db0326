/*
 * Presents a catalog resource as an item that can be bought or sold through an inventory. Prices
 * are read from the resource's content, one entry for each TradeMode index. Buy and Sell check the
 * price and the trade state built from held counts, reject with InvalidOperationException when a
 * check fails, and otherwise call the inventory's Exchanges. When a mutable item is given, held
 * counts and selling use its inventory item ids instead of the catalog label alone. The item
 * listens to the inventory's PropertyChanged and raises its own event when a change names its id,
 * one of its inventory item ids, or an item found in its regular buy or sell price.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Currencies;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.MutableItems;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.Backend
{
    public class BackendTradableItem : BackendEntity, IBuyable, ISellable
    {
        #region Fields

        private readonly BaseResource resource;

        private readonly BackendInventory inventory;

        private readonly BackendMutableItem mutableItem;

        private readonly IBackendCurrenciesCatalog currencies;

        #endregion

        #region Constructors

        /// <summary>
        /// Takes the inventory and the currencies from backendData. A null backendData leaves no
        /// inventory, so buying and selling are then reported as unavailable.
        /// </summary>
        public BackendTradableItem(BaseResource resource, BackendData backendData)
            : this(resource, null, backendData != null ? backendData.Inventory : null, backendData != null ? backendData.Currencies : null)
        {
        }

        public BackendTradableItem(BaseResource resource, BackendMutableItem mutableItem, BackendInventory inventory)
            : this(resource, mutableItem, inventory, null)
        {
        }

        /// <summary>
        /// The inventory is cast with as, so an IBackendInventory that is not a BackendInventory
        /// leaves the inventory null, and the item cannot be traded.
        /// </summary>
        public BackendTradableItem(IBackendInventoryCatalogItem item, IBackendInventory inventory)
            : this(item != null ? item.ServerResource : null, null, inventory as BackendInventory, null)
        {
        }

        private BackendTradableItem(BaseResource resource, BackendMutableItem mutableItem, BackendInventory inventory, IBackendCurrenciesCatalog currencies)
            : base(resource)
        {
            this.resource = resource;
            this.mutableItem = mutableItem;
            this.inventory = inventory;
            this.currencies = currencies;
            if (this.inventory != null)
            {
                // This subscription is what links inventory changes to this item's own
                // PropertyChanged event.
                this.inventory.PropertyChanged += this.OnInventoryPropertyChanged;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Uses the currencies given to the constructor first. Otherwise it uses the BackendManager
        /// singleton's currencies, and it returns null when the manager or its Data is missing.
        /// </summary>
        private IBackendCurrenciesCatalog Currencies
        {
            get
            {
                if (this.currencies != null)
                {
                    return this.currencies;
                }
                BackendManager backendManager = Singleton<BackendManager>.Instance;
                return backendManager != null && backendManager.Data != null ? backendManager.Data.Currencies : null;
            }
        }

        private IDictionary<string, object> Content
        {
            get { return BackendHelpers.GetContentSafely(this.resource); }
        }

        #endregion

        #region Buy

        /// <summary>
        /// Rejects when there is no inventory or no price for the chosen mode. It also rejects when
        /// GetBuyState is not Available, and that state depends on held counts and on the regular
        /// price only.
        /// </summary>
        public IPromise<IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular)
        {
            Price price = this.GetBuyServerPrice(mode);
            if (this.inventory == null || price == null)
            {
                return Promise<IBackendInventoryChanges>.Rejected(new InvalidOperationException(string.Format("{0} is not for sale", this)));
            }

            TradeStatus status = this.GetBuyState().Status;
            if (status != TradeStatus.Available)
            {
                return Promise<IBackendInventoryChanges>.Rejected(new InvalidOperationException(string.Format("{0} cannot be bought: {1}", this, status)));
            }

            // Buys a quantity of 1. A mutable item's inventory ids are passed along, and the
            // result is rewrapped as a typed promise.
            return this.inventory.Exchanges.Buy(this.Id, price, 1, this.mutableItem != null ? this.mutableItem.InventoryItemIds.ToArray() : null)
                .Then(Promise<IBackendInventoryChanges>.Resolved);
        }

        public IPrice GetBuyPrice(TradeMode mode = TradeMode.Regular)
        {
            Price price = this.GetBuyServerPrice(mode);
            return price != null ? (IPrice)new BackendPrice(price, this.inventory, this.Currencies) : null;
        }

        /// <summary>
        /// The mode is cast to int and used as the index into the prices list. The result is null
        /// when the content has no price at that index.
        /// </summary>
        public Price GetBuyServerPrice(TradeMode mode = TradeMode.Regular)
        {
            return Price.FromDictionary(BackendHelpers.GetPrice(BackendHelpers.GetPricesSafely(this.Content), (int)mode));
        }

        public TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular)
        {
            IPrice price = this.GetBuyPrice(mode);
            return price != null ? TradePossibilityState.FromBuyPrice(price) : TradePossibilityState.unavailable;
        }

        /// <summary>
        /// The held counts are checked in a fixed order, so the first nonzero count decides. For
        /// example, Promised 1 together with Free 2 gives Delivered. Only an item with none of
        /// these held is judged by its price.
        /// </summary>
        public TradeState GetBuyState()
        {
            if (this.inventory == null)
            {
                return TradeState.unavailable;
            }

            TradeStatus status;
            if (this.GetHeldCount(BackendInventoryItemCountType.Upgraded) > 0)
            {
                status = TradeStatus.Pending;
            }
            else if (this.GetHeldCount(BackendInventoryItemCountType.Promised) > 0)
            {
                status = TradeStatus.Delivered;
            }
            else if (this.GetHeldCount(BackendInventoryItemCountType.Free) > 0)
            {
                status = TradeStatus.Done;
            }
            else if (this.GetHeldCount(BackendInventoryItemCountType.Blocked) > 0)
            {
                status = TradeStatus.Blocked;
            }
            else
            {
                // Uses the regular price, so an item that has a price only under another mode is
                // reported Unavailable, and Buy rejects it.
                status = this.GetBuyServerPrice(TradeMode.Regular) != null ? TradeStatus.Available : TradeStatus.Unavailable;
            }
            return new TradeState(status, this.Id);
        }

        #endregion

        #region Sell

        public IPromise<IBackendInventoryChanges> Sell(TradeMode mode = TradeMode.Regular)
        {
            Price price = this.GetSellServerPrice(mode);
            if (this.inventory == null || price == null)
            {
                return Promise<IBackendInventoryChanges>.Rejected(new InvalidOperationException(string.Format("{0} cannot be sold", this)));
            }
            if (this.GetSellState().Status != TradeStatus.Available)
            {
                return Promise<IBackendInventoryChanges>.Rejected(new InvalidOperationException(string.Format("{0} is not held", this)));
            }

            // A mutable item is sold under the label of the first of its ids that is still in the
            // inventory. The GetSellState check above ensures that such an id exists. Otherwise
            // the sale goes by the catalog id with the default quantity.
            return (this.mutableItem != null
                    ? this.inventory.Exchanges.Sell(this.inventory.GetInventoryItemById(this.mutableItem.InventoryItemIds.First(id => this.inventory.GetInventoryItemById(id) != null)).Label, price, 1, this.mutableItem.InventoryItemIds.ToArray())
                    : this.inventory.Exchanges.Sell(this.Id, price))
                .Then(Promise<IBackendInventoryChanges>.Resolved);
        }

        public IPrice GetSellPrice(TradeMode mode = TradeMode.Regular)
        {
            Price price = this.GetSellServerPrice(mode);
            return price != null ? (IPrice)new BackendPrice(price, this.inventory, this.Currencies) : null;
        }

        public Price GetSellServerPrice(TradeMode mode = TradeMode.Regular)
        {
            return Price.FromDictionary(BackendHelpers.GetPrice(BackendHelpers.GetSellPricesSafely(this.Content), (int)mode));
        }

        /// <summary>
        /// Selling needs an inventory and a regular sell price. The item counts as held when any of
        /// its mutable ids is still in the inventory, or, with no mutable item, when its Free count
        /// is above zero.
        /// </summary>
        public TradeState GetSellState()
        {
            if (this.inventory == null || this.GetSellServerPrice(TradeMode.Regular) == null)
            {
                return TradeState.unavailable;
            }

            bool isHeld = this.mutableItem != null
                ? this.mutableItem.InventoryItemIds.Any(id => this.inventory.GetInventoryItemById(id) != null)
                : this.GetHeldCount(BackendInventoryItemCountType.Free) > 0;
            return new TradeState(isHeld ? TradeStatus.Available : TradeStatus.Unavailable, this.Id);
        }

        /// <summary>
        /// IsFundsCurrencyAvailable here tells whether the item is held, and requirements are
        /// always marked as met.
        /// </summary>
        public TradePossibilityState GetSellPossibilityState(TradeMode mode = TradeMode.Regular)
        {
            IPrice price = this.GetSellPrice(mode);
            if (price == null)
            {
                return TradePossibilityState.unavailable;
            }

            TradePossibilityState result = default(TradePossibilityState);
            result.Price = price;
            result.IsFundsCurrencyAvailable = this.GetSellState().Status == TradeStatus.Available;
            result.IsSatisfiesRequirements = true;
            return result;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Callers make sure the inventory is not null first. With a mutable item, it adds the
        /// counts of only those ids whose inventory item exists and whose label equals Id. For
        /// example, ids a, b and c, where a is missing, b has this label and a count of 1, and c
        /// has another label, give 1.
        /// </summary>
        private int GetHeldCount(BackendInventoryItemCountType countType)
        {
            if (this.mutableItem == null)
            {
                return this.inventory.GetCatalogItemCount(this.Id, countType, BackendInventoryItemCountState.User);
            }

            int result = 0;
            foreach (string inventoryItemId in this.mutableItem.InventoryItemIds)
            {
                BackendInventoryItem inventoryItem = this.inventory.GetInventoryItemById(inventoryItemId);
                if (inventoryItem != null && string.Equals(inventoryItem.Label, this.Id))
                {
                    result += this.inventory.GetInventoryItemCount(inventoryItemId, countType, BackendInventoryItemCountState.User);
                }
            }
            return result;
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A null or empty name means any part of the inventory may have changed, so the event is
        /// always passed on. The prices are read again from the content for each event.
        /// </summary>
        private void OnInventoryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string name = e != null ? e.PropertyName : null;
            if (string.IsNullOrEmpty(name)
                || string.Equals(name, this.Id)
                || (this.mutableItem != null && this.mutableItem.InventoryItemIds.Contains(name))
                || IsPriceItem(this.GetBuyServerPrice(TradeMode.Regular), name)
                || IsPriceItem(this.GetSellServerPrice(TradeMode.Regular), name))
            {
                this.NotifyPropertyChanged();
            }
        }

        private static bool IsPriceItem(Price price, string label)
        {
            return price != null && price.ContainsKey(label);
        }

        /// <summary>
        /// The default empty name tells listeners that every property may have changed.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
