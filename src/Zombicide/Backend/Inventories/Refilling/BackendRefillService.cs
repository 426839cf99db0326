/*
 * Produces items over time for catalog items that have an autorefill or produces block, and
 * remembers per label when production was last counted. OnInventoryTransactionApplied starts that
 * clock when a refillable item becomes held and drops it when the item is no longer held.
 * GetItemRefillStatus turns elapsed whole intervals into a produced count capped by the limit.
 * Refill adds that count to the produced label in a transaction and moves each clock forward only
 * on commit. Clocks persist under the refills metadata key and follow the storage time when one
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Playlive;

namespace Selrolor.Zombicide.Backend.Inventories.Refilling
{
    public class BackendRefillService : BackendInventoryService, IBackendRefillService
    {
        #region Constants

        private const string FIELD_NAME_FOR_ITEM_LABEL = "item_label";
        private const string FIELD_NAME_FOR_INTERVAL = "interval";
        private const string FIELD_NAME_FOR_QUANTITY = "quantity";
        private const string FIELD_NAME_FOR_LIMIT = "limit";

        #endregion

        #region Fields

        /// <summary>
        /// Maps each label to the time from which production is counted; only labels present here
        /// can refill, and Refill moves the entry forward.
        /// </summary>
        private readonly Dictionary<string, DateTime> lastRefillTimes = new Dictionary<string, DateTime>();

        #endregion

        #region Constructors

        public BackendRefillService(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }

        #endregion

        #region BackendInventoryService

        public override string MetadataKey
        {
            get { return "refills"; }
        }

        public override IDictionary<string, object> GetMetadata()
        {
            return this.lastRefillTimes.ToDictionary(kv => kv.Key, kv => ConvertTimeToMetadata(kv.Value));
        }

        protected override void ReadMetadata(IDictionary<string, object> metadata)
        {
            this.lastRefillTimes.Clear();
            if (metadata == null)
            {
                return;
            }

            foreach (KeyValuePair<string, object> kv in metadata)
            {
                // Entries with unreadable times are skipped, leaving that label untracked until a
                // later transaction touches it.
                DateTime? time = ConvertTimeFromMetadata(kv.Value);
                if (time.HasValue)
                {
                    this.lastRefillTimes[kv.Key] = time.Value;
                }
            }
        }

        protected override void OnInventoryTransactionApplied(IBackendInventoryChanges transaction)
        {
            if (transaction == null)
            {
                return;
            }

            // Each touched label is handled once: tracking starts at Now when the item is held and
            // refillable, and ends when it is no longer held. An already tracked, held label keeps
            // its time.
            foreach (string label in transaction.CountChanges.Where(change => change.InventoryItem != null).Select(change => change.InventoryItem.Label).Distinct())
            {
                bool isHeld = this.IsHeld(label);
                if (isHeld && !this.lastRefillTimes.ContainsKey(label) && this.GetItemRefillConfiguration(label).IsRefillable)
                {
                    this.lastRefillTimes[label] = this.Now;
                }
                else if (!isHeld)
                {
                    this.lastRefillTimes.Remove(label);
                }
            }
        }

        #endregion

        #region IBackendRefillService

        public BackendRefillConfiguration GetItemRefillConfiguration(string label)
        {
            var result = new BackendRefillConfiguration();
            IDictionary<string, object> content = BackendHelpers.GetContentSafely(this.InventoryStorage.GetCatalogResource<BaseResource>(label));
            // No catalog content gives a default configuration, which is not refillable because
            // count and interval are 0.
            if (content == null)
            {
                return result;
            }

            IDictionary<string, object> produces = BackendHelpers.GetProducesSafely(content);
            IDictionary<string, object> autorefill = BackendHelpers.GetAutorefillSafely(content);
            // produces wins over autorefill: Producer yields another item's label, while Energy
            // refills the item itself.
            IDictionary<string, object> settings = produces ?? autorefill;
            if (settings == null)
            {
                result.RefillType = BackendRefillType.Nonrefillable;
                return result;
            }

            result.RefillType = produces != null ? BackendRefillType.Producer : BackendRefillType.Energy;
            result.ProducedLabel = produces != null ? BackendHelpers.GetStringSafely(produces, FIELD_NAME_FOR_ITEM_LABEL) : label;
            result.ProductionInterval = BackendHelpers.GetIntSafely(settings, FIELD_NAME_FOR_INTERVAL) ?? 0;
            result.ProductionCount = BackendHelpers.GetIntSafely(settings, FIELD_NAME_FOR_QUANTITY) ?? 0;
            // A missing interval or quantity makes the configuration non-refillable; a missing
            // limit means no cap.
            result.ProductionLimit = BackendHelpers.GetIntSafely(settings, FIELD_NAME_FOR_LIMIT) ?? int.MaxValue;
            return result;
        }

        public BackendRefillStatus GetItemRefillStatus(string label)
        {
            BackendRefillConfiguration configuration = this.GetItemRefillConfiguration(label);
            var result = new BackendRefillStatus { ProducedLabel = configuration.ProducedLabel };

            DateTime lastRefillTime;
            // For labels that cannot produce now, only ProducedLabel is set and LastRefillTime
            // keeps its default, which Refill treats as a skip.
            if (!configuration.IsRefillable || !this.IsHeld(label) || !this.lastRefillTimes.TryGetValue(label, out lastRefillTime))
            {
                return result;
            }

            result.LastRefillTime = lastRefillTime;
            // Energy is capped at the room left below the limit in the committed free count, so
            // limit 5 with 3 free leaves 2; producers are capped at the limit itself.
            int limit = configuration.RefillType == BackendRefillType.Energy
                ? Math.Max(configuration.ProductionLimit - this.InventoryStorage.GetCatalogItemCount(label, BackendInventoryItemCountType.Free, BackendInventoryItemCountState.Commited), 0)
                : configuration.ProductionLimit;
            result.IsActive = limit > 0;
            // Whole intervals times quantity, then capped: with interval 600 s, quantity 1 and
            // 1500 s elapsed, that is 2 intervals and ProducedCount 2 if the cap allows.
            result.ProducedCount = (int)Math.Min(this.GetIntervalsCount(configuration, lastRefillTime) * configuration.ProductionCount, limit);
            return result;
        }

        public IPromise<IBackendRefillTransaction> Refill(string label, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
        {
            // A null or empty label means every tracked label, snapshotted with ToArray.
            IEnumerable<string> labels = string.IsNullOrEmpty(label) ? this.lastRefillTimes.Keys.ToArray() : new[] { label };
            return this.Refill(labels, transactionMode);
        }

        public IPromise<IBackendRefillTransaction> Refill(IEnumerable<string> labels, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
        {
            var transaction = new BackendRefillTransaction(this.InventoryStorage, transactionMode);
            return this.Perform<IBackendRefillTransaction>(transaction, () =>
            {
                if (labels == null)
                {
                    return;
                }

                DateTime now = this.Now;
                var refillTimes = new Dictionary<string, DateTime>();
                foreach (string label in labels.Distinct())
                {
                    BackendRefillConfiguration configuration = this.GetItemRefillConfiguration(label);
                    BackendRefillStatus status = this.GetItemRefillStatus(label);
                    if (!configuration.IsRefillable || status.LastRefillTime == default(DateTime))
                    {
                        continue;
                    }

                    if (status.ProducedCount > 0)
                    {
                        this.AddItemCount(transaction, configuration.ProducedLabel, status.ProducedCount);
                    }

                    long intervals = this.GetIntervalsCount(configuration, status.LastRefillTime);
                    // True when the cap cut production; the clock then restarts at now, so time
                    // spent full is not banked.
                    bool isLimitReached = intervals * configuration.ProductionCount > status.ProducedCount;
                    // Otherwise the time advances by whole intervals only and the remainder
                    // carries over: 1500 s elapsed at 600 s advances 1200 s and keeps 300 s. With
                    // zero intervals the time stays the same.
                    refillTimes[label] = isLimitReached
                        ? now
                        : status.LastRefillTime.AddSeconds(intervals * configuration.ProductionInterval);
                }

                // New times are applied only in the commit callback, after the item counts were
                // queued above.
                this.DoOnCommit(transaction, () =>
                {
                    foreach (KeyValuePair<string, DateTime> kv in refillTimes)
                    {
                        this.lastRefillTimes[kv.Key] = kv.Value;
                    }
                });
            });
        }

        #endregion

        #region Helpers

        private DateTime Now
        {
            get { return this.InventoryStorage.Time != null ? this.InventoryStorage.Time.Now : BackendNoPlaylive.Now; }
        }

        /// <summary>
        /// An item is held when any committed Free, Blocked or Upgraded count is above zero.
        /// </summary>
        private bool IsHeld(string label)
        {
            return this.InventoryStorage.GetCatalogItemCount(label,
                BackendInventoryItemCountType.Free | BackendInventoryItemCountType.Blocked | BackendInventoryItemCountType.Upgraded,
                BackendInventoryItemCountState.Commited) > 0;
        }

        private long GetIntervalsCount(BackendRefillConfiguration configuration, DateTime lastRefillTime)
        {
            double seconds = (this.Now - lastRefillTime).TotalSeconds;
            // Returns 0 when the clock is behind the last refill or the interval is not positive;
            // otherwise the floor of elapsed seconds over the interval.
            return seconds > 0 && configuration.ProductionInterval > 0 ? (long)Math.Floor(seconds / configuration.ProductionInterval) : 0;
        }

        #endregion
    }
}
