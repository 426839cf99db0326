/*
 * Buys and sells catalog items for a price, and each call builds one transaction that Perform
 * runs. A buy charges the price for the whole quantity. It then either adds plain counts or, when
 * a unique id belongs to a mutable item, creates one new inventory item per unit and attaches them
 * to that mutable item at commit. A sell takes the quantity off the Free count, clears the items
 * attached to a mutable item whose first item is sold out, and then adds the price. Both reject a
 * non-positive quantity before any transaction is made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Inventories.MutableItems;

namespace Selrolor.Zombicide.Backend.Inventories.Exchanges
{
    public class BackendExchangesService : BackendInventoryService, IBackendExchangesService
    {
        public BackendExchangesService(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }

        #region IBackendExchangesService

        public IPromise<IBackendInventoryBuyTransaction> Buy(string label, Price price, int quantity = 1, IEnumerable<string> uniqueItemsIds = null)
        {
            if (quantity <= 0)
            {
                return Promise<IBackendInventoryBuyTransaction>.Rejected(new ArgumentOutOfRangeException("quantity"));
            }

            var transaction = new BackendInventoryBuyTransaction(this.InventoryStorage);
            return this.Perform<IBackendInventoryBuyTransaction>(transaction, () =>
            {
                // The price is added for the whole quantity; the last argument is true here and
                // false in Sell.
                this.AddPrice(transaction, price, quantity, true);

                // A mutable item is found only when unique ids were given and one of them is held
                // by a mutable item; otherwise the buy is a plain count change.
                BackendMutableItem mutableItem = this.GetMutableItem(uniqueItemsIds);
                if (mutableItem == null)
                {
                    this.AddItemCount(transaction, label, quantity);
                    return;
                }

                // The catalog item is needed only on this path, to build the new inventory items.
                Item catalogItem = this.InventoryStorage.GetCatalogResource<Item>(label);
                if (catalogItem == null)
                {
                    throw new ArgumentException(string.Format("Item {{{0}}} is not in the catalog", label));
                }

                var attached = new List<BackendInventoryItem>();
                // Each unit becomes its own inventory item with a fresh id and a Free count of 1,
                // so a quantity of 3 yields three distinct items.
                for (int i = 0; i < quantity; i++)
                {
                    var inventoryItem = new BackendInventoryItem(catalogItem, this.InventoryStorage.Inventory, new Dictionary<string, object>
                    {
                        { ResourceFields.Id.Value, BackendHelpers.GenerateId() }
                    });
                    // The Update entity change records the new item in the transaction alongside
                    // its count.
                    transaction.AddEntityChange(inventoryItem, BackendInventoryMetadataChangeOperations.Update);
                    transaction.AddCountChange(inventoryItem, BackendInventoryItemCountType.Free, 1);
                    attached.Add(inventoryItem);
                }
                ((BackendMutableItemsService)this.InventoryStorage.Inventory.MutableItems).AttachOnCommit(transaction, mutableItem, attached);
            });
        }

        public IPromise<IBackendInventorySellTransaction> Sell(string label, Price price, int quantity = 1, IEnumerable<string> uniqueItemsIds = null)
        {
            if (quantity <= 0)
            {
                return Promise<IBackendInventorySellTransaction>.Rejected(new ArgumentOutOfRangeException("quantity"));
            }

            var transaction = new BackendInventorySellTransaction(this.InventoryStorage);
            return this.Perform<IBackendInventorySellTransaction>(transaction, () =>
            {
                // Only Free counts of the items matching the unique ids are sold; Blocked counts
                // are left alone.
                this.AddItemCount(transaction, label, -quantity, BackendInventoryItemCountType.Free, uniqueItemsIds);
                // Must run after AddItemCount, because it reads the negative count changes that
                // call placed in the transaction.
                this.RemoveAttachedItems(transaction);
                this.AddPrice(transaction, price, quantity, false);
            });
        }

        #endregion

        /// <summary>
        /// Returns the first mutable item holding any of the given ids, in the order the ids are
        /// given; null ids or a missing mutable-items service give null.
        /// </summary>
        private BackendMutableItem GetMutableItem(IEnumerable<string> uniqueItemsIds)
        {
            IBackendMutableItemsService mutableItems = this.InventoryStorage.Inventory.MutableItems;
            return uniqueItemsIds == null || mutableItems == null
                ? null
                : uniqueItemsIds.Select(mutableItems.GetMutableItemByInventoryItemId).FirstOrDefault(mutableItem => mutableItem != null);
        }

        /// <summary>
        /// For each item this transaction lowers, it works out what will be left: the committed All
        /// count plus the pending All change, for example 1 + -1 = 0. When nothing is left and the
        /// item is the first id of its mutable item, it removes the committed Free and Blocked
        /// counts of every other id in that mutable item.
        /// </summary>
        private void RemoveAttachedItems(BackendInventoryChanges transaction)
        {
            IBackendMutableItemsService mutableItems = this.InventoryStorage.Inventory.MutableItems;
            // Distinct keeps an item with several negative changes to one pass. ToArray is needed
            // because the loop adds new count changes to the collection being read.
            foreach (BackendInventoryItem removedItem in transaction.CountChanges.Where(change => change.Delta < 0).Select(change => change.InventoryItem).Distinct().ToArray())
            {
                int remaining = this.InventoryStorage.GetInventoryItemCount(removedItem.Id, BackendInventoryItemCountType.All, BackendInventoryItemCountState.Commited)
                    + transaction.GetInventoryItemCountChange(removedItem, BackendInventoryItemCountType.All);
                BackendMutableItem mutableItem = mutableItems != null ? mutableItems.GetMutableItemByInventoryItemId(removedItem.Id) : null;
                // Any stock left, no mutable item, or an item that is not the first id ends the
                // work for this item.
                if (remaining > 0 || mutableItem == null || !string.Equals(mutableItem.InventoryItemIds.FirstOrDefault(), removedItem.Id))
                {
                    continue;
                }

                foreach (string attachedId in mutableItem.InventoryItemIds.Skip(1))
                {
                    BackendInventoryItem attachedItem = this.InventoryStorage.GetInventoryItemById(attachedId);
                    // Ids that no longer resolve to an inventory item are skipped.
                    if (attachedItem == null)
                    {
                        continue;
                    }
                    foreach (BackendInventoryItemCountType countType in new[] { BackendInventoryItemCountType.Free, BackendInventoryItemCountType.Blocked })
                    {
                        // Counts come from committed state only, so changes already pending for an
                        // attached item in this transaction are not included.
                        int count = this.InventoryStorage.GetInventoryItemCount(attachedId, countType, BackendInventoryItemCountState.Commited);
                        if (count > 0)
                        {
                            transaction.AddCountChange(attachedItem, countType, -count);
                        }
                    }
                }
            }
        }
    }
}
