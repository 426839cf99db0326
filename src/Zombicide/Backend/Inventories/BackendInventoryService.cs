/*
 * Serves as the base for inventory services that build item changes into a transaction and run
 * extra work once that transaction is applied. The constructor subscribes to the storage's apply
 * event and to the inventory's failure event. Initialize passes this service's slice of saved
 * metadata, chosen by MetadataKey, to ReadMetadata. Perform runs a fill step that adds changes; if
 * fill throws it rolls back, otherwise it sends the transaction to deferred or atomic application.
 * DoOnCommit queues actions per transaction, which run after the transaction is applied and are
 * discarded if it fails. AddItemCount expands gachas and packages recursively and turns negative
 * quantities into removals spread across matching items.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories
{
    public abstract class BackendInventoryService : IBackendInventoryService
    {
        #region Constants

        /// <summary>
        /// Depth starts at 0, and each gacha draw or package content level adds 1. Depth 8 is still
        /// allowed, and depth 9 throws.
        /// </summary>
        private const int MAX_PACKAGE_DEPTH = 8;

        #endregion

        #region Fields

        /// <summary>
        /// Queued commit actions per transaction. An entry is removed either when its transaction
        /// is applied or when the inventory reports that it failed.
        /// </summary>
        private readonly Dictionary<IBackendInventoryChanges, List<Action>> commitActions = new Dictionary<IBackendInventoryChanges, List<Action>>();

        #endregion

        #region Constructors

        protected BackendInventoryService(IBackendInventoryStorage inventoryStorage)
        {
            this.InventoryStorage = inventoryStorage;
            // A null storage is tolerated here, but Perform then rejects every operation.
            if (inventoryStorage != null)
            {
                inventoryStorage.AfterInventoryTransactionApply += this.OnAfterInventoryTransactionApply;
                // The failure handler is attached only when the inventory exists at construction
                // time.
                if (inventoryStorage.Inventory != null)
                {
                    inventoryStorage.Inventory.InventoryFailed += this.OnInventoryFailed;
                }
            }
        }

        #endregion

        #region Properties

        public IBackendInventoryStorage InventoryStorage { get; private set; }

        /// <summary>
        /// Null means the service saves nothing: Initialize passes null to ReadMetadata and the
        /// file storage skips the service when saving.
        /// </summary>
        public virtual string MetadataKey
        {
            get { return null; }
        }

        #endregion

        #region IBackendInventoryService

        public bool IsInitialized { get; protected set; }

        public virtual IPromise Initialize(BackendInventoryInitializationState initializationState)
        {
            // IsInitialized stays false if ReadMetadata throws, and the exception becomes a
            // rejected promise instead of propagating.
            this.IsInitialized = false;
            try
            {
                this.ReadMetadata(initializationState != null && this.MetadataKey != null
                    ? BackendHelpers.GetDictionarySafely(initializationState.Metadata, this.MetadataKey)
                    : null);
            }
            catch (Exception e)
            {
                return Promise.Rejected(e);
            }
            this.IsInitialized = true;
            return Promise.Resolved();
        }

        #endregion

        #region Metadata

        public virtual IDictionary<string, object> GetMetadata()
        {
            return null;
        }

        protected virtual void ReadMetadata(IDictionary<string, object> metadata)
        {
        }

        /// <summary>
        /// Stored as a round-trip ISO 8601 string in UTC so that ConvertTimeFromMetadata can parse
        /// it back without changing the time zone.
        /// </summary>
        protected static object ConvertTimeToMetadata(DateTime time)
        {
            return time.ToUniversalTime().ToString("o", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Accepts either a DateTime or a string. RoundtripKind keeps the UTC marker written by
        /// ConvertTimeToMetadata; unparsable or null input gives null.
        /// </summary>
        protected static DateTime? ConvertTimeFromMetadata(object value)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).ToUniversalTime();
            }

            DateTime time;
            return value != null && DateTime.TryParse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out time)
                ? time.ToUniversalTime()
                : (DateTime?)null;
        }

        #endregion

        #region Transactions

        /// <summary>
        /// Several actions may be queued for one transaction, and they run in the order they were
        /// added.
        /// </summary>
        protected void DoOnCommit(IBackendInventoryChanges transaction, Action action)
        {
            List<Action> actions;
            if (!this.commitActions.TryGetValue(transaction, out actions))
            {
                actions = new List<Action>();
                this.commitActions[transaction] = actions;
            }
            actions.Add(action);
        }

        protected virtual void OnInventoryTransactionApplied(IBackendInventoryChanges transaction)
        {
        }

        private void OnAfterInventoryTransactionApply(IBackendInventoryChanges transaction)
        {
            List<Action> actions;
            if (transaction != null && this.commitActions.TryGetValue(transaction, out actions))
            {
                // The entry is removed before its actions run, so they run at most once per
                // transaction.
                this.commitActions.Remove(transaction);
                foreach (Action action in actions)
                {
                    action();
                }
            }
            // Called for every applied transaction, including ones with no queued actions or a
            // null transaction.
            this.OnInventoryTransactionApplied(transaction);
        }

        /// <summary>
        /// Drops queued actions so the in-memory state of a failed transaction is never changed.
        /// </summary>
        private void OnInventoryFailed(IBackendInventoryChanges transaction)
        {
            if (transaction != null)
            {
                this.commitActions.Remove(transaction);
            }
        }

        /// <summary>
        /// A fill step that throws marks the transaction with the error, rolls it back and rejects,
        /// so nothing is performed. Otherwise Optimistic transactions are deferred and all other
        /// modes are applied atomically. On success the promise resolves with the transaction cast
        /// to TResult, which is null when the transaction does not implement TResult.
        /// </summary>
        protected IPromise<TResult> Perform<TResult>(BackendInventoryChanges transaction, Action fill) where TResult : class, IBackendInventoryChanges
        {
            if (this.InventoryStorage == null)
            {
                return Promise<TResult>.Rejected(new InvalidOperationException("Inventory is not defined"));
            }

            try
            {
                if (fill != null)
                {
                    fill();
                }
            }
            catch (Exception e)
            {
                transaction.Error = e;
                this.InventoryStorage.RollbackInventoryTransaction(transaction);
                return Promise<TResult>.Rejected(e);
            }

            IPromise performing = transaction.TransactionMode == BackendInventoryOperationMode.Optimistic
                ? this.InventoryStorage.PerformDeferredInventoryTransaction(transaction)
                : this.InventoryStorage.PerformAtomicInventoryTransaction(transaction);

            var result = new Promise<TResult>();
            performing.Then(() => result.Resolve(transaction as TResult), e =>
            {
                // An error recorded earlier on the transaction is kept rather than overwritten.
                transaction.Error = transaction.Error ?? e;
                result.Reject(e);
            });
            return result;
        }

        protected void AddItemCount(BackendInventoryChanges transaction, string label, int quantity,
            BackendInventoryItemCountType countType = BackendInventoryItemCountType.Free, IEnumerable<string> uniqueItemsIds = null)
        {
            // Public calls start at depth 0, and nested package and gacha expansion adds to it.
            this.AddItemCount(transaction, label, quantity, countType, uniqueItemsIds, 0);
        }

        private void AddItemCount(BackendInventoryChanges transaction, string label, int quantity,
            BackendInventoryItemCountType countType, IEnumerable<string> uniqueItemsIds, int depth)
        {
            // Zero is a no-op that returns before validation, so an entry with quantity 0 passes
            // even when its label is empty.
            if (quantity == 0)
            {
                return;
            }
            if (string.IsNullOrEmpty(label))
            {
                throw new ArgumentException("Item label is not defined");
            }
            if (depth > MAX_PACKAGE_DEPTH)
            {
                throw new InvalidOperationException(string.Format("Package {{{0}}} is nested too deep", label));
            }

            BaseResource resource = this.InventoryStorage.GetCatalogResource<BaseResource>(label);
            if (resource == null)
            {
                throw new ArgumentException(string.Format("Item {{{0}}} is not in the catalog", label));
            }

            var catalogItem = resource as Item;
            // Only plain catalog items can be removed; a negative quantity of a package or gacha
            // throws.
            if (quantity < 0)
            {
                if (catalogItem == null)
                {
                    throw new ArgumentException(string.Format("Resource {{{0}}} is not an inventory item", label));
                }
                this.RemoveItemCount(transaction, label, -quantity, countType, uniqueItemsIds);
                return;
            }

            // Each unit draws its own rewards, which are always added as free counts at the next
            // depth whatever countType was asked for.
            if (resource is GachaConfig)
            {
                for (int i = 0; i < quantity; i++)
                {
                    foreach (AddedValue reward in Gachas.BackendGachasService.DrawRewards(resource))
                    {
                        this.AddItemCount(transaction, reward.ItemLabel, (int)reward.Quantity, BackendInventoryItemCountType.Free, null, depth + 1);
                    }
                }
                return;
            }

            if (catalogItem != null)
            {
                // A unique item is requested once per unit with a count of 1 each, plus a metadata
                // update. A non-unique item gets a single count change for the whole quantity.
                if (this.InventoryStorage.GetCatalogItemUniqueness(catalogItem).IsUnique)
                {
                    for (int i = 0; i < quantity; i++)
                    {
                        BackendInventoryItem inventoryItem = this.InventoryStorage.GuarantyInventoryItem(catalogItem);
                        transaction.AddEntityChange(inventoryItem, BackendInventoryMetadataChangeOperations.Update);
                        transaction.AddCountChange(inventoryItem, countType, 1);
                    }
                }
                else
                {
                    transaction.AddCountChange(this.InventoryStorage.GuarantyInventoryItem(catalogItem), countType, quantity);
                }
            }

            // Package contents are multiplied by the quantity: a package holding 3 coins, added
            // twice, adds 6 coins. A resource that is both an item and a package gets both its own
            // count and its contents.
            IList<AddedValue> content = BackendHelpers.GetAddedValues(BackendHelpers.GetPackageItemsSafely(BackendHelpers.GetContentSafely(resource)));
            if (content != null)
            {
                foreach (AddedValue addedValue in content)
                {
                    if (addedValue != null && addedValue.Quantity > 0)
                    {
                        this.AddItemCount(transaction, addedValue.ItemLabel, (int)addedValue.Quantity * quantity, BackendInventoryItemCountType.Free, null, depth + 1);
                    }
                }
            }
            else if (catalogItem == null)
            {
                throw new ArgumentException(string.Format("Resource {{{0}}} is neither an inventory item nor a package", label));
            }
        }

        /// <summary>
        /// Takes the quantity from matching items in the order GetInventoryItems returns them, so
        /// listed unique ids are used first. Throws if the total available is short, which makes
        /// Perform roll back.
        /// </summary>
        private void RemoveItemCount(BackendInventoryChanges transaction, string label, int quantity,
            BackendInventoryItemCountType countType, IEnumerable<string> uniqueItemsIds)
        {
            int remaining = quantity;
            foreach (BackendInventoryItem inventoryItem in this.GetInventoryItems(label, uniqueItemsIds))
            {
                if (remaining <= 0)
                {
                    break;
                }

                // Available counts include committed counts, uncommitted decrements and this
                // transaction's own change, so repeated removals in one transaction cannot spend
                // the same count twice. For example, two items holding 2 free each and a removal
                // of 3 take 2 from the first and 1 from the second.
                int available = this.InventoryStorage.GetInventoryItemCount(inventoryItem.Id, countType,
                    BackendInventoryItemCountState.Commited | BackendInventoryItemCountState.UncommittedOnlyDec)
                    + transaction.GetInventoryItemCountChange(inventoryItem, countType);
                int taken = Math.Min(available, remaining);
                if (taken > 0)
                {
                    transaction.AddCountChange(inventoryItem, countType, -taken);
                    remaining -= taken;
                }
            }

            if (remaining > 0)
            {
                throw new InvalidOperationException(string.Format("Not enough {{{0}}} in inventory: {1} more needed", label, remaining));
            }
        }

        /// <summary>
        /// Listed ids come first, in their given order; ids that are unknown or have another label
        /// are skipped. Every other item with the label follows, and no item appears twice.
        /// </summary>
        protected IList<BackendInventoryItem> GetInventoryItems(string label, IEnumerable<string> uniqueItemsIds = null)
        {
            var result = new List<BackendInventoryItem>();
            if (uniqueItemsIds != null)
            {
                foreach (string id in uniqueItemsIds)
                {
                    BackendInventoryItem inventoryItem = this.InventoryStorage.GetInventoryItemById(id);
                    if (inventoryItem != null && string.Equals(inventoryItem.Label, label) && !result.Contains(inventoryItem))
                    {
                        result.Add(inventoryItem);
                    }
                }
            }

            result.AddRange(this.InventoryStorage.Values.Where(inventoryItem => string.Equals(inventoryItem.Label, label) && !result.Contains(inventoryItem)));
            return result;
        }

        /// <summary>
        /// Each entry is multiplied, and a paid price becomes a removal: price {gold: 10} with
        /// multiplier 3 and isPaid removes 30 gold, while isPaid false adds 30.
        /// </summary>
        protected void AddPrice(BackendInventoryChanges transaction, IDictionary<string, uint> price, int multiplier, bool isPaid)
        {
            if (price == null)
            {
                return;
            }

            foreach (KeyValuePair<string, uint> priceEntry in price)
            {
                int quantity = (int)priceEntry.Value * multiplier;
                this.AddItemCount(transaction, priceEntry.Key, isPaid ? -quantity : quantity);
            }
        }

        /// <summary>
        /// Null entries are skipped; each quantity goes through AddItemCount, so packages and
        /// gachas among the values are expanded too.
        /// </summary>
        protected void AddAddedValues(BackendInventoryChanges transaction, IEnumerable<AddedValue> addedValues)
        {
            if (addedValues == null)
            {
                return;
            }

            foreach (AddedValue addedValue in addedValues)
            {
                if (addedValue != null)
                {
                    this.AddItemCount(transaction, addedValue.ItemLabel, (int)addedValue.Quantity);
                }
            }
        }

        #endregion

        /// <summary>
        /// Shows the concrete service type together with its storage.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{{{0}|{1}}}", this.GetType().Name, this.InventoryStorage);
        }
    }
}
