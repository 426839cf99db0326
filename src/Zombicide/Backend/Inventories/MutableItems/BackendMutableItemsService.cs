/*
 * Tracks mutable items in memory, keyed by their id, loads them from metadata and writes them back
 * through GetMetadata. After each applied transaction it creates a mutable item for every newly
 * updated unique inventory item that is not yet tracked. It then drops ids whose inventory items
 * no longer exist, removes mutable items left empty and queues the affected ids. Queued ids are
 * raised as PropertyChanged events, named by mutable item id, only when the storage fires
 * InventoryChanged. Property updates and attachments are deferred to commit through DoOnCommit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;
using Selrolor.Playlive;

namespace Selrolor.Zombicide.Backend.Inventories.MutableItems
{
    public class BackendMutableItemsService : BackendInventoryService, IBackendMutableItemsService
    {
        #region Fields

        /// <summary>
        /// Keyed by mutable item id. Every path here that adds an entry gives it at least one
        /// inventory item id, and pruning removes an entry once its list is empty.
        /// </summary>
        private readonly Dictionary<string, BackendMutableItem> mutableItems = new Dictionary<string, BackendMutableItem>();

        /// <summary>
        /// Ids waiting for the next InventoryChanged; duplicates are allowed and are collapsed when
        /// flushed.
        /// </summary>
        private readonly List<string> changedMutableItems = new List<string>();

        #endregion

        #region Constructors

        public BackendMutableItemsService(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
            // With a null storage no subscription is made, so queued ids are never raised.
            if (inventoryStorage != null)
            {
                inventoryStorage.InventoryChanged += this.OnInventoryChanged;
            }
        }

        #endregion

        #region BackendInventoryService

        public override string MetadataKey
        {
            get { return "mutable_items"; }
        }

        public override IDictionary<string, object> GetMetadata()
        {
            // Calling ToDictionary on each item also refreshes the id list stored in its content.
            return this.mutableItems.ToDictionary(kv => kv.Key, kv => (object)kv.Value.ToDictionary());
        }

        protected override void ReadMetadata(IDictionary<string, object> metadata)
        {
            // Clearing first makes a read replace the tracked items rather than merge with them.
            this.mutableItems.Clear();
            if (metadata == null)
            {
                return;
            }

            foreach (KeyValuePair<string, object> kv in metadata)
            {
                // Only values of the concrete Dictionary type are read; other values are skipped.
                var mutableItemData = kv.Value as Dictionary<string, object>;
                if (mutableItemData == null)
                {
                    continue;
                }

                // The metadata key overrides any id stored inside the entry, and this line writes
                // into the caller's dictionary.
                mutableItemData[ResourceFields.Id.Value] = kv.Key;
                var mutableItem = new BackendMutableItem(this.InventoryStorage.Inventory, mutableItemData);
                // ToArray lets ids be removed from the collection during the loop.
                foreach (string inventoryItemId in mutableItem.InventoryItemIds.ToArray())
                {
                    if (this.InventoryStorage.GetInventoryItemById(inventoryItemId) == null)
                    {
                        mutableItem.InventoryItemIds.Remove(inventoryItemId);
                    }
                }
                // An item with no remaining valid ids is not loaded.
                if (mutableItem.InventoryItemIds.Count > 0)
                {
                    this.mutableItems[mutableItem.Id] = mutableItem;
                }
            }
        }

        protected override void OnInventoryTransactionApplied(IBackendInventoryChanges transaction)
        {
            if (transaction == null)
            {
                return;
            }

            var changed = new List<string>();
            foreach (BackendInventoryMetadataChange change in transaction.ContentChanges)
            {
                // Only entity updates for items that still exist and belong to no mutable item can
                // start a new one.
                if (change.Container != BackendInventoryMetadataChangeContainers.Entity
                    || change.Operation != BackendInventoryMetadataChangeOperations.Update
                    || change.InventoryItem == null
                    || this.InventoryStorage.GetInventoryItemById(change.InventoryItem.Id) == null
                    || this.GetMutableItemByInventoryItemId(change.InventoryItem.Id) != null)
                {
                    continue;
                }

                BackendInventoryCatalogItemUniqueness uniqueness = this.InventoryStorage.GetInventoryItemUniqueness(change.InventoryItem);
                if (!uniqueness.IsUnique)
                {
                    continue;
                }

                // The new mutable item gets the uniqueness inheritance label and a generated id,
                // with the updated inventory item as its only id.
                var mutableItem = new BackendMutableItem(this.InventoryStorage.Inventory, new Dictionary<string, object>
                {
                    { ResourceFields.Label.Value, uniqueness.InheritanceLabel }
                });
                mutableItem.InventoryItemIds.Add(change.InventoryItem.Id);
                this.mutableItems[mutableItem.Id] = mutableItem;
                changed.Add(mutableItem.Id);
            }

            foreach (BackendMutableItem mutableItem in this.mutableItems.Values.ToArray())
            {
                // Holds the id count before pruning; if the count is unchanged, nothing was
                // removed and nothing is queued.
                int removedCount = mutableItem.InventoryItemIds.Count;
                foreach (string inventoryItemId in mutableItem.InventoryItemIds.ToArray())
                {
                    if (this.InventoryStorage.GetInventoryItemById(inventoryItemId) == null)
                    {
                        mutableItem.InventoryItemIds.Remove(inventoryItemId);
                    }
                }
                if (removedCount == mutableItem.InventoryItemIds.Count)
                {
                    continue;
                }

                if (mutableItem.InventoryItemIds.Count == 0)
                {
                    this.mutableItems.Remove(mutableItem.Id);
                }
                changed.Add(mutableItem.Id);
            }

            // The ids are queued, not raised; OnInventoryChanged sends the events.
            this.changedMutableItems.AddRange(changed);
        }

        private void OnInventoryChanged(IBackendInventoryChanges transaction)
        {
            // The queue is copied and cleared before raising, so handlers can queue new ids
            // without disturbing the loop.
            string[] changed = this.changedMutableItems.Distinct().ToArray();
            this.changedMutableItems.Clear();
            foreach (string mutableItemId in changed)
            {
                this.NotifyPropertyChanged(mutableItemId);
            }
        }

        #endregion

        #region IBackendMutableItemsService

        public IEnumerable<BackendMutableItem> GetMutableItems()
        {
            // Returns an array snapshot of the map's values; the mutable items in it are the same
            // instances the service holds.
            return this.mutableItems.Values.ToArray();
        }

        public BackendMutableItem GetMutableItemByMutableItemId(string mutableItemId)
        {
            BackendMutableItem mutableItem;
            return !string.IsNullOrEmpty(mutableItemId) && this.mutableItems.TryGetValue(mutableItemId, out mutableItem) ? mutableItem : null;
        }

        public BackendMutableItem GetMutableItemByInventoryItemId(string inventoryItemId)
        {
            // Linear scan; if several mutable items list the id, the first in dictionary order
            // wins.
            return string.IsNullOrEmpty(inventoryItemId)
                ? null
                : this.mutableItems.Values.FirstOrDefault(mutableItem => mutableItem.InventoryItemIds.Contains(inventoryItemId));
        }

        public IPromise<IBackendMutableItemsUpdateOperation> UpdateProperties(string mutableItemId, string key, object value)
        {
            return this.UpdateProperties(mutableItemId, new[] { new KeyValuePair<string, object>(key, value) });
        }

        public IPromise<IBackendMutableItemsUpdateOperation> UpdateProperties(string mutableItemId, IEnumerable<KeyValuePair<string, object>> properties, IEnumerable<string> removed = null)
        {
            // The mutable item is resolved now, so an unknown id rejects at once, before any
            // transaction is made.
            BackendMutableItem mutableItem = this.GetMutableItemByMutableItemId(mutableItemId);
            if (mutableItem == null)
            {
                return Promise<IBackendMutableItemsUpdateOperation>.Rejected(new ArgumentException(string.Format("Mutable item {{{0}}} is not in inventory", mutableItemId)));
            }

            var transaction = new BackendMutableItemsUpdateOperation(this.InventoryStorage);
            return this.Perform<IBackendMutableItemsUpdateOperation>(transaction, () =>
            {
                // The changes run only at commit, with sets before removals, so a key that is both
                // set and removed ends up removed.
                this.DoOnCommit(transaction, () =>
                {
                    if (properties != null)
                    {
                        foreach (KeyValuePair<string, object> property in properties)
                        {
                            mutableItem.Properties[property.Key] = property.Value;
                        }
                    }
                    if (removed != null)
                    {
                        foreach (string key in removed)
                        {
                            mutableItem.Properties.Remove(key);
                        }
                    }
                });
            }).Then(r =>
            {
                // Raised directly once the promise resolves, not through the queue.
                this.NotifyPropertyChanged(mutableItem.Id);
            });
        }

        #endregion

        #region Attachments

        public void AttachOnCommit(IBackendInventoryChanges transaction, BackendMutableItem mutableItem, IEnumerable<BackendInventoryItem> inventoryItems)
        {
            // The sequence is read once, here. At commit, ids already in the mutable item are
            // skipped, so no id is added twice.
            BackendInventoryItem[] attached = inventoryItems.ToArray();
            this.DoOnCommit(transaction, () =>
            {
                foreach (BackendInventoryItem inventoryItem in attached)
                {
                    if (!mutableItem.InventoryItemIds.Contains(inventoryItem.Id))
                    {
                        mutableItem.InventoryItemIds.Add(inventoryItem.Id);
                    }
                }
            });
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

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
