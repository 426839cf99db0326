/*
 * Wraps one gacha config resource as a catalog item. Price, buy state and buy possibility are all
 * handed to a BackendTradableItem built from the same resource, and every change it reports is
 * raised again as a change of the whole item. Buying reads the price for the trade mode from the
 * resource content, asks the inventory's gachas to draw for this id, and returns the resulting
 * transaction as inventory changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Gachas
{
    public class BackendGachasCatalogItem : BackendCatalogItem<IBackendGachasCatalog>, IBackendGachasCatalogItem
    {
        private const string PROPERTY_KEY_FOR_ORDER = "order";
        private const string CONTENT_KEY_FOR_REWARDS_COUNT = "rewards_count";

        private readonly BaseResource resource;
        private readonly BackendData backendData;
        private readonly BackendTradableItem tradable;

        public BackendGachasCatalogItem(BaseResource resource, IBackendGachasCatalog parent, BackendData backendData)
            : base(resource, parent)
        {
            this.resource = resource;
            this.backendData = backendData;
            this.tradable = new BackendTradableItem(resource, backendData);
            // The event is raised again with an empty property name, which tells listeners that
            // any property may have changed.
            this.tradable.PropertyChanged += (sender, e) =>
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
                }
            };
        }

        public IDictionary<string, object> Properties
        {
            get { return this.resource.Properties; }
        }

        public int Order
        {
            // Items without an "order" property sort as 0.
            get { return BackendHelpers.GetIntSafely(this.resource.Properties, PROPERTY_KEY_FOR_ORDER) ?? 0; }
        }

        public BackendGachasCatalogItemRewardsStatistic GetRewardsStatistic()
        {
            // Content without a rewards_count entry counts as one reward. Min and max are the
            // same, so a count of 10 gives MinCount 10 and MaxCount 10.
            int count = BackendHelpers.GetIntSafely(BackendHelpers.GetContentSafely(this.resource), CONTENT_KEY_FOR_REWARDS_COUNT) ?? 1;
            return new BackendGachasCatalogItemRewardsStatistic { MinCount = count, MaxCount = count };
        }

        public IPromise<IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular)
        {
            // The trade mode is passed as its integer value to pick that mode's price from the
            // content's price list.
            DrawPrice price = DrawPrice.FromDictionary(BackendHelpers.GetPrice(BackendHelpers.GetPricesSafely(BackendHelpers.GetContentSafely(this.resource)), (int)mode));
            // The draw result is cast to IBackendInventoryChanges, so the transaction type has to
            // implement that interface, or the cast throws inside the promise chain.
            return this.backendData.Inventory.Gachas.Draw(this.Id, price).Then(transaction => (IBackendInventoryChanges)transaction);
        }

        public IPrice GetBuyPrice(TradeMode mode = TradeMode.Regular)
        {
            return this.tradable.GetBuyPrice(mode);
        }

        public TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular)
        {
            return this.tradable.GetBuyPossibilityState(mode);
        }

        public TradeState GetBuyState()
        {
            return this.tradable.GetBuyState();
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
