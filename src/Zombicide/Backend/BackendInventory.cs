/*
 * Player inventory kept in memory. Items are stored by id, committed counts by id and count type,
 * and transactions that have begun but are not finished are kept pending and folded into count
 * queries. A transaction goes through Begin, which checks stock and adds it to the pending list,
 * then Commit, which applies counts and content changes, then Write, which saves through
 * NoPlaylive. After that, InventoryChanged and property notifications are raised; any failure goes
 * to Rollback. The services built in the constructor all get this inventory and are initialized
 * one after another after the saved state is loaded. Store products are registered separately
 * after low-level start-up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Backend.Inventories.Blocking;
using Selrolor.Zombicide.Backend.Inventories.DirectModifications;
using Selrolor.Zombicide.Backend.Inventories.Exchanges;
using Selrolor.Zombicide.Backend.Inventories.Gachas;
using Selrolor.Zombicide.Backend.Inventories.MutableItems;
using Selrolor.Zombicide.Backend.Inventories.PeriodicRewards;
using Selrolor.Zombicide.Backend.Inventories.Purchases;
using Selrolor.Zombicide.Backend.Inventories.Refilling;
using Selrolor.Zombicide.Backend.Inventories.Slots;
using Selrolor.Zombicide.Backend.Inventories.Upgrading;
using Selrolor.Zombicide.Backend.Profiles;
using Selrolor.Zombicide.Backend.Resources;
using Selrolor.Zombicide.Backend.Times;
using Selrolor.Zombicide.Purchases;
using Selrolor.Zombicide.Tools;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Selrolor.Zombicide.Backend
{
    public class BackendInventory : BackendCatalogGeneric<BackendInventoryItem>, IBackendInventory, IBackendInventoryStorage
    {
        #region Fields

        /// <summary>
        /// Items keyed by Id, kept sorted by key.
        /// </summary>
        private readonly SortedList<string, BackendInventoryItem> items = new SortedList<string, BackendInventoryItem>();

        /// <summary>
        /// Committed counts by item id. UpdateInventoryCount reads an entry, changes it and stores
        /// it back, and an id without an entry starts from the default value of
        /// BackendInventoryItemCounts.
        /// </summary>
        private readonly Dictionary<string, BackendInventoryItemCounts> counts = new Dictionary<string, BackendInventoryItemCounts>();

        /// <summary>
        /// Transactions between a successful Begin and their Commit or Rollback. Their deltas count
        /// in GetInventoryItemCount and keep their items from being removed as empty.
        /// </summary>
        private readonly List<BackendInventoryChanges> pendingTransactions = new List<BackendInventoryChanges>();

        /// <summary>
        /// Service order here is the order in which Initialize runs them.
        /// </summary>
        private readonly List<BackendInventoryService> services = new List<BackendInventoryService>();

        /// <summary>
        /// The single count flags that a requested count mask is split into.
        /// </summary>
        private static readonly BackendInventoryItemCountType[] COUNT_TYPES =
        {
            BackendInventoryItemCountType.Free,
            BackendInventoryItemCountType.Blocked,
            BackendInventoryItemCountType.Upgraded,
            BackendInventoryItemCountType.Promised
        };

        #endregion

        #region Constructors

        public BackendInventory(IBackendTime time, IBackendInventoryCatalog catalog, IBackendResourcesCatalog resources, IAPManager iap, IBackendProfile profile)
        {
            this.Time = time;
            this.Catalog = catalog;
            this.Resources = resources;
            this.IAP = iap;
            this.Profile = profile;
            // NoPlaylive loads and saves this inventory, so it is created before the services that
            // may use it.
            this.NoPlaylive = new BackendInventoryNoPlaylive(this);

            var achievements = new BackendInventoryAchievementsService(this);
            var mutableItems = new BackendMutableItemsService(this);
            var slots = new BackendSlotsService(this);
            var refilling = new BackendRefillService(this);
            var exchanges = new BackendExchangesService(this);
            var directModification = new BackendDirectModificationService(this);
            var blocking = new BackendBlockingService(this);
            var gachas = new BackendGachasService(this);
            var periodicRewards = new BackendPeriodicRewardsService(this);
            var purchase = new BackendPurchaseService(this);
            var upgrading = new BackendUpgradingService(this);

            this.Achievements = achievements;
            this.MutableItems = mutableItems;
            this.Slots = slots;
            this.Refilling = refilling;
            this.Exchanges = exchanges;
            this.DirectModification = directModification;
            this.Blocking = blocking;
            this.Gachas = gachas;
            this.PeriodicRewards = periodicRewards;
            this.Purchase = purchase;
            this.Upgrading = upgrading;

            // Each service is kept both under its own property and in this list, which Initialize
            // walks.
            this.services.AddRange(new BackendInventoryService[]
            {
                achievements, mutableItems, slots, refilling, exchanges, directModification, blocking, gachas, periodicRewards, purchase, upgrading
            });
        }

        #endregion

        #region Properties

        public IBackendInventoryAchievementsService Achievements { get; private set; }

        public IBackendBlockingService Blocking { get; private set; }

        public IBackendInventoryCatalog Catalog { get; private set; }

        public IBackendDirectModificationService DirectModification { get; private set; }

        public IBackendExchangesService Exchanges { get; private set; }

        public IBackendGachasService Gachas { get; private set; }

        public IBackendMutableItemsService MutableItems { get; private set; }

        public IBackendPurchaseService Purchase { get; private set; }

        public IBackendSlotsService Slots { get; private set; }

        public IBackendRefillService Refilling { get; private set; }

        public IBackendPeriodicRewardsService PeriodicRewards { get; private set; }

        public IBackendUpgradingService Upgrading { get; private set; }

        public IBackendProfile Profile { get; private set; }

        public IBackendResourcesCatalog Resources { get; private set; }

        public IBackendTime Time { get; private set; }

        public IAPManager IAP { get; private set; }

        public BackendInventoryNoPlaylive NoPlaylive { get; private set; }

        public IBackendInventory Inventory
        {
            get { return this; }
        }

        public IList<BackendInventoryService> Services
        {
            get { return this.services; }
        }

        #endregion

        #region Events

        public event Action<IBackendInventoryChanges> InventoryChanged;

        public event Action<IBackendInventoryChanges> InventoryFailed;

        public event Action<IBackendInventoryChanges> AfterInventoryTransactionApply;

        public event Action<IBackendInventoryChanges> BeforeInventoryTransactionWrite;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region IInitializable

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            // Clearing first means each Initialize starts from what NoPlaylive loads, not from
            // earlier state.
            this.IsInitialized = false;
            this.items.Clear();
            this.counts.Clear();
            this.pendingTransactions.Clear();

            BackendInventoryInitializationState initializationState;
            try
            {
                // An exception from loading becomes a rejected promise, and no service is
                // initialized.
                initializationState = this.NoPlaylive.Load();
            }
            catch (Exception e)
            {
                return Promise.Rejected(e);
            }

            // Promise.Sequence starts each service only after the previous one resolves, and every
            // service gets the same loaded state.
            IPromise promise = Promise.Sequence(this.services.Select(service => (Func<IPromise>)(() => service.Initialize(initializationState))))
                .Then(() =>
                {
                    // Only a new inventory gets a starting template. That template is added
                    // through DirectModification. In every other case, including an empty
                    // template, the current state is saved directly.
                    IList<KeyValuePair<string, uint>> template = this.NoPlaylive.IsNew ? this.NoPlaylive.GetInventoryTemplate() : null;
                    if (template == null || template.Count == 0)
                    {
                        this.NoPlaylive.Save();
                        return Promise.Resolved();
                    }
                    return this.DirectModification.AddToInventory(template).Then(r => Promise.Resolved());
                });
            // IsInitialized turns true only when every step succeeded. A failure is logged, and
            // the caller sees it through the returned promise.
            promise.Then(() =>
            {
                this.IsInitialized = true;
            }, e =>
            {
                Debug.LogError(string.Format("[DB][Inventory] Initializing of {0} failed with Error = {1}", this, e));
            });
            return promise;
        }

        // The store answers later (or never): it is not waited for.
        public IPromise InitializeAfterLowLevel()
        {
            if (this.IAP == null)
            {
                return Promise.Resolved();
            }

            try
            {
                // Catalog items with a store id are declared as consumable products. Character and
                // bundle store ids are declared as non-consumable.
                ICollection<ProductDefinition> definitions = this.IAP.ProductsDefinitions;
                foreach (IBackendInventoryCatalogItem catalogItem in this.GetCatalogItems())
                {
                    if (catalogItem != null && !string.IsNullOrEmpty(catalogItem.StoreId))
                    {
                        definitions.Add(new ProductDefinition(catalogItem.StoreId, ProductType.Consumable));
                    }
                }

                BackendData backendData = Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data : null;
                if (backendData != null && backendData.Characters != null)
                {
                    foreach (Types.ICharacter character in backendData.Characters.Values)
                    {
                        if (character != null && character.StaticInfo != null && !string.IsNullOrEmpty(character.StaticInfo.IapId))
                        {
                            definitions.Add(new ProductDefinition(character.StaticInfo.IapId, ProductType.NonConsumable));
                        }
                    }
                }
                if (backendData != null && backendData.CharactersBundles != null)
                {
                    foreach (Types.ICharactersBundle bundle in backendData.CharactersBundles.Values)
                    {
                        if (bundle != null && !string.IsNullOrEmpty(bundle.IapId))
                        {
                            definitions.Add(new ProductDefinition(bundle.IapId, ProductType.NonConsumable));
                        }
                    }
                }

                // Failures, whether thrown here or reported later by the store, are only logged,
                // and this method always resolves.
                this.IAP.Initialize().Catch(e => Debug.LogWarning(string.Format("[DB][Inventory] Store is not available: {0}", e.Message)));
            }
            catch (Exception e)
            {
                Debug.LogWarning(string.Format("[DB][Inventory] Store is not available: {0}", e.Message));
            }

            return Promise.Resolved();
        }

        #endregion

        #region Counts

        /// <summary>
        /// Sums the committed counts for each flag in the type mask when the state mask includes
        /// Commited. It then adds the delta of each pending change on this id whose type overlaps
        /// the mask and whose sign and mode match a flag in the state mask. Example: committed Free
        /// 5 plus a pending optimistic Free change of -2, asked with Commited | OptimisticOnlyDec,
        /// gives 3. Asked with Commited alone, it gives 5.
        /// </summary>
        public int GetInventoryItemCount(string id, BackendInventoryItemCountType type, BackendInventoryItemCountState state = BackendInventoryItemCountState.User)
        {
            if (string.IsNullOrEmpty(id))
            {
                return 0;
            }

            int result = 0;
            if ((state & BackendInventoryItemCountState.Commited) != 0)
            {
                BackendInventoryItemCounts itemCounts;
                if (this.counts.TryGetValue(id, out itemCounts))
                {
                    foreach (BackendInventoryItemCountType countType in COUNT_TYPES)
                    {
                        if ((type & countType) != 0)
                        {
                            result += itemCounts.GetInventoryCount(countType);
                        }
                    }
                }
            }

            foreach (BackendInventoryChanges transaction in this.pendingTransactions)
            {
                bool isOptimistic = transaction.TransactionMode == BackendInventoryOperationMode.Optimistic;
                foreach (BackendInventoryChange change in transaction.CountChanges)
                {
                    if (change.InventoryItem == null || !string.Equals(change.InventoryItem.Id, id) || (change.DeltaType & type) == 0)
                    {
                        continue;
                    }

                    // A zero delta is classed as an increase, which adds nothing either way.
                    BackendInventoryItemCountState changeState = change.Delta < 0
                        ? (isOptimistic ? BackendInventoryItemCountState.OptimisticOnlyDec : BackendInventoryItemCountState.PessimisticOnlyDec)
                        : (isOptimistic ? BackendInventoryItemCountState.OptimisticOnlyInc : BackendInventoryItemCountState.PessimisticOnlyInc);
                    if ((state & changeState) != 0)
                    {
                        result += change.Delta;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Adds up every inventory item with this label, so several instances of one catalog item
        /// count together.
        /// </summary>
        public int GetCatalogItemCount(string label, BackendInventoryItemCountType type, BackendInventoryItemCountState state = BackendInventoryItemCountState.User)
        {
            if (string.IsNullOrEmpty(label))
            {
                return 0;
            }

            int result = 0;
            foreach (BackendInventoryItem inventoryItem in this.items.Values)
            {
                if (string.Equals(inventoryItem.Label, label))
                {
                    result += this.GetInventoryItemCount(inventoryItem.Id, type, state);
                }
            }
            return result;
        }

        public int GetCatalogItemCount(Item catalogItem, BackendInventoryItemCountType countType, BackendInventoryItemCountState countState = BackendInventoryItemCountState.User)
        {
            return catalogItem != null ? this.GetCatalogItemCount(catalogItem.Label, countType, countState) : 0;
        }

        /// <summary>
        /// Sets a committed count by applying the difference to the current committed value.
        /// Example: value 7 over a committed 4 applies +3. Pending transactions play no part.
        /// </summary>
        public void SetInventoryCount(string id, int value, BackendInventoryItemCountType type)
        {
            this.UpdateInventoryCount(id, value - this.GetInventoryItemCount(id, type, BackendInventoryItemCountState.Commited), type);
        }

        public void UpdateInventoryCount(string id, int delta, BackendInventoryItemCountType type)
        {
            // An empty id or a zero delta leaves counts untouched, and no entry is created.
            if (string.IsNullOrEmpty(id) || delta == 0)
            {
                return;
            }

            BackendInventoryItemCounts itemCounts;
            this.counts.TryGetValue(id, out itemCounts);
            itemCounts.UpdateInventoryCount(delta, type);
            this.counts[id] = itemCounts;
        }

        public BackendInventoryItemCounts GetInventoryItemCounts(string id)
        {
            BackendInventoryItemCounts itemCounts;
            this.counts.TryGetValue(id ?? string.Empty, out itemCounts);
            return itemCounts;
        }

        #endregion

        #region Catalog

        public T GetCatalogResource<T>(string label) where T : BaseResource
        {
            if (string.IsNullOrEmpty(label) || this.Resources == null)
            {
                return null;
            }

            BaseResource resource;
            // A resource that exists under the label but is not a T also gives null.
            return this.Resources.TryGetValue(label, out resource) ? resource as T : null;
        }

        public BackendInventoryCatalogItemUniqueness GetCatalogItemUniqueness(string label)
        {
            return this.GetCatalogItemUniqueness(this.GetCatalogResource<Item>(label));
        }

        public BackendInventoryCatalogItemUniqueness GetCatalogItemUniqueness(Item catalogItem)
        {
            return BackendInventoryCatalogItemUniqueness.FromCatalogItem(catalogItem);
        }

        public BackendInventoryCatalogItemUniqueness GetInventoryItemUniqueness(BackendInventoryItem inventoryItem)
        {
            return inventoryItem != null ? this.GetCatalogItemUniqueness(inventoryItem.CatalogItem) : new BackendInventoryCatalogItemUniqueness();
        }

        private IEnumerable<IBackendInventoryCatalogItem> GetCatalogItems()
        {
            // The catalog is read only if it can be enumerated as pairs. Otherwise no catalog item
            // is registered with the store.
            var catalogItems = this.Catalog as IEnumerable<KeyValuePair<string, IBackendInventoryCatalogItem>>;
            return catalogItems != null ? catalogItems.Select(kv => kv.Value) : Enumerable.Empty<IBackendInventoryCatalogItem>();
        }

        #endregion

        #region Inventory items

        protected override SortedList<string, BackendInventoryItem> GetItems()
        {
            return this.items;
        }

        public BackendInventoryItem GetInventoryItemById(string id)
        {
            BackendInventoryItem inventoryItem;
            return !string.IsNullOrEmpty(id) && this.items.TryGetValue(id, out inventoryItem) ? inventoryItem : null;
        }

        public BackendInventoryItem GetInventoryItemByLabel(string label)
        {
            return string.IsNullOrEmpty(label) ? null : this.items.Values.FirstOrDefault(inventoryItem => string.Equals(inventoryItem.Label, label));
        }

        public BackendInventoryItem GetInventoryItemByCatalogItem(Item catalogItem)
        {
            if (catalogItem == null)
            {
                return null;
            }
            // An item without a catalog id falls back to an id generated from its label.
            // CreateInventoryItem and IsInstance use the same fallback, so all three agree on the
            // shared entry's id.
            return this.GetInventoryItemById(catalogItem.Id ?? Playlive.Services.PlayliveNoPlaylive.GenerateId(catalogItem.Label));
        }

        public BackendInventoryItem CreateInventoryItem(Item catalogItem)
        {
            if (catalogItem == null)
            {
                throw new ArgumentNullException("catalogItem");
            }

            var metadata = new Dictionary<string, object>();
            // Non-unique catalog items get the catalog-derived id, so they all share one inventory
            // entry. Unique items get no id here, and GuarantyInventoryItem always creates a new
            // one for them.
            if (!this.GetCatalogItemUniqueness(catalogItem).IsUnique)
            {
                metadata[ResourceFields.Id.Value] = catalogItem.Id ?? Playlive.Services.PlayliveNoPlaylive.GenerateId(catalogItem.Label);
            }
            return new BackendInventoryItem(catalogItem, this, metadata);
        }

        public BackendInventoryItem GuarantyInventoryItem(Item catalogItem)
        {
            if (catalogItem == null)
            {
                throw new ArgumentNullException("catalogItem");
            }

            // For non-unique items the existing shared entry is reused when it is registered. A
            // new item is created and registered only if none is found.
            BackendInventoryItem inventoryItem = this.GetCatalogItemUniqueness(catalogItem).IsUnique ? null : this.GetInventoryItemByCatalogItem(catalogItem);
            if (inventoryItem == null)
            {
                inventoryItem = this.CreateInventoryItem(catalogItem);
                this.RegisterInventoryItem(inventoryItem);
            }
            return inventoryItem;
        }

        /// <summary>
        /// Rebuilds an item from saved metadata and installs its saved counts, replacing any counts
        /// under that id. A label no longer found among the catalog resources gives null, and that
        /// item is dropped.
        /// </summary>
        public BackendInventoryItem RestoreInventoryItem(IDictionary<string, object> metadata, BackendInventoryItemCounts itemCounts)
        {
            Item catalogItem = this.GetCatalogResource<Item>(BackendHelpers.GetStringSafely(metadata, ResourceFields.Label.Value));
            if (catalogItem == null)
            {
                return null;
            }

            BackendInventoryItem inventoryItem = new BackendInventoryItem(catalogItem, this, metadata);
            this.RegisterInventoryItem(inventoryItem);
            this.counts[inventoryItem.Id] = itemCounts;
            return inventoryItem;
        }

        private void RegisterInventoryItem(BackendInventoryItem inventoryItem)
        {
            // If an item with the same Id is already registered, the first object stays and this
            // one is ignored.
            if (!this.items.ContainsKey(inventoryItem.Id))
            {
                this.items.Add(inventoryItem.Id, inventoryItem);
            }
        }

        private void UnregisterInventoryItem(BackendInventoryItem inventoryItem)
        {
            // The item's counts are dropped along with it.
            this.items.Remove(inventoryItem.Id);
            this.counts.Remove(inventoryItem.Id);
        }

        /// <summary>
        /// An instance is any item whose Id differs from the catalog-derived id, meaning it is not
        /// the shared entry. An item with no catalog item also counts as an instance.
        /// </summary>
        private bool IsInstance(BackendInventoryItem inventoryItem)
        {
            Item catalogItem = inventoryItem.CatalogItem;
            return catalogItem == null || !string.Equals(inventoryItem.Id, catalogItem.Id ?? Playlive.Services.PlayliveNoPlaylive.GenerateId(catalogItem.Label));
        }

        /// <summary>
        /// Empty means all four committed counts are zero and no pending transaction changes this
        /// exact object, so an item still in flight is kept.
        /// </summary>
        private bool IsEmpty(BackendInventoryItem inventoryItem)
        {
            BackendInventoryItemCounts itemCounts = this.GetInventoryItemCounts(inventoryItem.Id);
            return itemCounts.FreeCount == 0 && itemCounts.BlockedCount == 0 && itemCounts.UpgradedCount == 0 && itemCounts.PromisedCount == 0
                && !this.pendingTransactions.Any(transaction => transaction.CountChanges.Any(change => ReferenceEquals(change.InventoryItem, inventoryItem)));
        }

        #endregion

        #region Transactions

        public void AddInventoryTransaction(BackendInventoryChanges inventoryTransaction)
        {
            // A transaction already pending is not added again, so its deltas are not counted
            // twice.
            if (inventoryTransaction != null && !this.pendingTransactions.Contains(inventoryTransaction))
            {
                this.pendingTransactions.Add(inventoryTransaction);
            }
        }

        /// <summary>
        /// Nets the deltas per item and count type first, so several changes to one item in a
        /// transaction are checked together. Only net decreases are checked, against committed
        /// stock less other pending decreases; pending increases do not help. Example: committed 5,
        /// another pending change of -3, and this transaction netting -4 give 5 - 3 - 4 = -2. The
        /// transaction is rejected with 4 needed and 2 available. Nothing becomes pending when the
        /// check fails.
        /// </summary>
        public IPromise BeginInventoryTransaction(BackendInventoryChanges inventoryTransaction)
        {
            if (inventoryTransaction == null)
            {
                return Promise.Rejected(new ArgumentNullException("inventoryTransaction"));
            }

            var deltas = new Dictionary<KeyValuePair<BackendInventoryItem, BackendInventoryItemCountType>, int>();
            foreach (BackendInventoryChange change in inventoryTransaction.CountChanges)
            {
                if (change.InventoryItem == null)
                {
                    continue;
                }
                var key = new KeyValuePair<BackendInventoryItem, BackendInventoryItemCountType>(change.InventoryItem, change.DeltaType);
                int delta;
                deltas.TryGetValue(key, out delta);
                deltas[key] = delta + change.Delta;
            }

            foreach (KeyValuePair<KeyValuePair<BackendInventoryItem, BackendInventoryItemCountType>, int> delta in deltas)
            {
                if (delta.Value >= 0)
                {
                    continue;
                }

                BackendInventoryItem inventoryItem = delta.Key.Key;
                int available = this.GetInventoryItemCount(inventoryItem.Id, delta.Key.Value,
                    BackendInventoryItemCountState.Commited | BackendInventoryItemCountState.UncommittedOnlyDec);
                if (available + delta.Value < 0)
                {
                    return Promise.Rejected(new InvalidOperationException(string.Format(
                        "Not enough {{{0}}} ({1}) in inventory: {2} needed, {3} available", inventoryItem.Label, delta.Key.Value, -delta.Value, Math.Max(available, 0))));
                }
            }

            this.AddInventoryTransaction(inventoryTransaction);
            // Optimistic changes are announced as soon as they are pending. Pessimistic ones are
            // first announced after the write succeeds, in PerformInventoryTransaction.
            if (inventoryTransaction.TransactionMode == BackendInventoryOperationMode.Optimistic)
            {
                this.NotifyTransactionPropertiesChanged(inventoryTransaction);
            }
            return Promise.Resolved();
        }

        public IPromise CommitInventoryTransaction(BackendInventoryChanges inventoryTransaction)
        {
            if (inventoryTransaction == null)
            {
                return Promise.Rejected(new ArgumentNullException("inventoryTransaction"));
            }

            // The transaction leaves the pending list before its counts are committed, so its
            // deltas are never counted both ways at once.
            this.pendingTransactions.Remove(inventoryTransaction);

            foreach (BackendInventoryChange change in inventoryTransaction.CountChanges)
            {
                // Virtual changes take part in the pending checks and counts but are never
                // committed. Items that gain counts are registered here if they were not already.
                if (change.InventoryItem != null && !change.IsVirtual)
                {
                    this.RegisterInventoryItem(change.InventoryItem);
                    this.UpdateInventoryCount(change.InventoryItem.Id, change.Delta, change.DeltaType);
                }
            }

            foreach (BackendInventoryMetadataChange change in inventoryTransaction.ContentChanges)
            {
                this.ApplyContentChange(change);
            }

            // Instance items left with nothing are removed. Shared entries stay registered even at
            // zero.
            foreach (BackendInventoryItem inventoryItem in inventoryTransaction.CountChanges.Select(change => change.InventoryItem).Distinct().ToArray())
            {
                if (inventoryItem != null && this.IsEmpty(inventoryItem) && this.IsInstance(inventoryItem))
                {
                    this.UnregisterInventoryItem(inventoryItem);
                }
            }

            // Listeners of this event run after counts and content are applied and before the
            // inventory is saved.
            Raise(this.AfterInventoryTransactionApply, inventoryTransaction);
            return Promise.Resolved();
        }

        public IPromise WriteInventoryTransaction(BackendInventoryChanges inventoryTransaction)
        {
            try
            {
                Raise(this.BeforeInventoryTransactionWrite, inventoryTransaction);
                // The whole inventory is saved, not just this transaction. An exception from a
                // listener or from saving gives a rejected promise.
                this.NoPlaylive.Save();
            }
            catch (Exception e)
            {
                return Promise.Rejected(e);
            }
            return Promise.Resolved();
        }

        /// <summary>
        /// Removes the transaction from the pending list and drops instance items it leaves empty.
        /// Optimistic notifications are raised only if it was still pending, which undoes the
        /// earlier announcement. InventoryFailed is raised in every case except a null transaction.
        /// Changes already committed are not reverted here.
        /// </summary>
        public IPromise RollbackInventoryTransaction(BackendInventoryChanges inventoryTransaction)
        {
            if (inventoryTransaction == null)
            {
                return Promise.Resolved();
            }

            bool wasPending = this.pendingTransactions.Remove(inventoryTransaction);
            foreach (BackendInventoryItem inventoryItem in inventoryTransaction.CountChanges.Select(change => change.InventoryItem).Distinct().ToArray())
            {
                if (inventoryItem != null && this.IsEmpty(inventoryItem) && this.IsInstance(inventoryItem))
                {
                    this.UnregisterInventoryItem(inventoryItem);
                }
            }

            if (wasPending && inventoryTransaction.TransactionMode == BackendInventoryOperationMode.Optimistic)
            {
                this.NotifyTransactionPropertiesChanged(inventoryTransaction);
            }
            Raise(this.InventoryFailed, inventoryTransaction);
            return Promise.Resolved();
        }

        /// <summary>
        /// Atomic and deferred transactions take the same path here.
        /// </summary>
        public IPromise PerformAtomicInventoryTransaction(BackendInventoryChanges inventoryTransaction)
        {
            return this.PerformInventoryTransaction(inventoryTransaction);
        }

        public IPromise PerformDeferredInventoryTransaction(BackendInventoryChanges inventoryTransaction)
        {
            return this.PerformInventoryTransaction(inventoryTransaction);
        }

        /// <summary>
        /// Any rejection from Begin, Commit or Write skips the success branch and goes to Rollback.
        /// Rollback runs before the returned promise is rejected, so callers see the rollback state
        /// already in place when they handle the error.
        /// </summary>
        private IPromise PerformInventoryTransaction(BackendInventoryChanges inventoryTransaction)
        {
            var result = new Promise();
            this.BeginInventoryTransaction(inventoryTransaction)
                .Then(() => this.CommitInventoryTransaction(inventoryTransaction))
                .Then(() => this.WriteInventoryTransaction(inventoryTransaction))
                .Then(() =>
                {
                    Raise(this.InventoryChanged, inventoryTransaction);
                    this.NotifyTransactionPropertiesChanged(inventoryTransaction);
                    result.Resolve();
                }, e =>
                {
                    if (inventoryTransaction != null)
                    {
                        // An error already set on the transaction is kept, and the new one is used
                        // only when none was set.
                        inventoryTransaction.Error = inventoryTransaction.Error ?? e;
                    }
                    this.RollbackInventoryTransaction(inventoryTransaction);
                    result.Reject(e);
                });
            return result;
        }

        /// <summary>
        /// Entity changes register or unregister the item itself. Content and Properties changes
        /// set or remove one key in the matching dictionary. A change without an item is ignored.
        /// </summary>
        private void ApplyContentChange(BackendInventoryMetadataChange change)
        {
            BackendInventoryItem inventoryItem = change.InventoryItem;
            if (inventoryItem == null)
            {
                return;
            }

            bool isRemove = change.Operation == BackendInventoryMetadataChangeOperations.Remove;
            switch (change.Container)
            {
                case BackendInventoryMetadataChangeContainers.Entity:
                    if (isRemove)
                    {
                        this.UnregisterInventoryItem(inventoryItem);
                    }
                    else
                    {
                        this.RegisterInventoryItem(inventoryItem);
                    }
                    break;

                case BackendInventoryMetadataChangeContainers.Content:
                    if (isRemove)
                    {
                        inventoryItem.Content.Remove(change.Key);
                    }
                    else
                    {
                        inventoryItem.Content[change.Key] = change.Value;
                    }
                    break;

                case BackendInventoryMetadataChangeContainers.Properties:
                    if (isRemove)
                    {
                        inventoryItem.Properties.Remove(change.Key);
                    }
                    else
                    {
                        inventoryItem.Properties[change.Key] = change.Value;
                    }
                    break;
            }
        }

        #endregion

        #region INotifyPropertyChanged

        /// <summary>
        /// Collects the label and the id of every item the transaction touches, skips nulls and
        /// duplicates, and raises an inventory property change for each name. When a name is the id
        /// of a registered item, that item is notified too.
        /// </summary>
        private void NotifyTransactionPropertiesChanged(BackendInventoryChanges inventoryTransaction)
        {
            var names = new List<string>();
            foreach (BackendInventoryChange change in inventoryTransaction.CountChanges)
            {
                if (change.InventoryItem != null)
                {
                    names.Add(change.InventoryItem.Label);
                    names.Add(change.InventoryItem.Id);
                }
            }
            foreach (BackendInventoryMetadataChange change in inventoryTransaction.ContentChanges)
            {
                if (change.InventoryItem != null)
                {
                    names.Add(change.InventoryItem.Label);
                    names.Add(change.InventoryItem.Id);
                }
            }

            foreach (string name in names.Where(name => name != null).Distinct())
            {
                this.NotifyPropertyChanged(name);
                BackendInventoryItem inventoryItem = this.GetInventoryItemById(name);
                if (inventoryItem != null)
                {
                    inventoryItem.NotifyPropertyChanged();
                }
            }
        }

        public void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged == null)
            {
                return;
            }

            var e = new PropertyChangedEventArgs(propertyName);
            // Each handler is called on its own, so an exception in one is logged and the rest
            // still run.
            foreach (PropertyChangedEventHandler handler in this.PropertyChanged.GetInvocationList())
            {
                try
                {
                    handler(this, e);
                }
                catch (Exception exception)
                {
                    Debug.LogError(string.Format("[DB][Inventory] A listener of {0} failed with Error = {1}", propertyName, exception));
                }
            }
        }

        // Each listener apart: one failing does not undo the transaction.
        private static void Raise(Action<IBackendInventoryChanges> handlers, BackendInventoryChanges inventoryTransaction)
        {
            if (handlers == null)
            {
                return;
            }

            foreach (Action<IBackendInventoryChanges> handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(inventoryTransaction);
                }
                catch (Exception e)
                {
                    Debug.LogError(string.Format("[DB][Inventory] A listener of {0} failed with Error = {1}", inventoryTransaction, e));
                }
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Deep-copies nested dictionaries and lists. Any IList, arrays included, comes back as a
        /// List&lt;object&gt;, so an int[] becomes a list of boxed ints. Every other value is
        /// returned as the same object.
        /// </summary>
        public static object CloneObject(object value)
        {
            var dictionary = value as IDictionary<string, object>;
            if (dictionary != null)
            {
                var result = new Dictionary<string, object>(dictionary.Count);
                foreach (KeyValuePair<string, object> kv in dictionary)
                {
                    result[kv.Key] = CloneObject(kv.Value);
                }
                return result;
            }

            var list = value as IList;
            if (list != null && !(value is string))
            {
                var result = new List<object>(list.Count);
                foreach (object element in list)
                {
                    result.Add(CloneObject(element));
                }
                return result;
            }

            return value;
        }

        #endregion

        public override string ToString()
        {
            // The profile id identifies the inventory in log messages; without a profile it is
            // shown as null.
            return string.Format("{{Inventory|{0}}}", this.Profile != null ? this.Profile.Id : null);
        }
    }
}
