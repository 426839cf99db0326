/*
 * Assigns counts of inventory items, by item id, to named slots, storing slot label to item id to
 * positive count. UpdateSlots refuses, and OnInventoryTransactionApplied trims, any state where an
 * item's counts across slots exceed its committed Free plus Blocked count. UpdateSlots applies
 * count deltas only in a commit callback. Every slot change queues the slot label and item id in
 * changedNames, and the storage's InventoryChanged event flushes them as PropertyChanged
 * notifications. Slot contents persist under the slots metadata key.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;

namespace Selrolor.Zombicide.Backend.Inventories.Slots
{
    public class BackendSlotsService : BackendInventoryService, IBackendSlotsService
    {
        #region Fields

        /// <summary>
        /// Maps each slot label to item id and count; zero counts and empty slots are removed, so
        /// every stored count is positive.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, int>> slots = new Dictionary<string, Dictionary<string, int>>();

        /// <summary>
        /// Slot labels and item ids changed since the last InventoryChanged event; it may hold
        /// duplicates, which OnInventoryChanged removes.
        /// </summary>
        private readonly List<string> changedNames = new List<string>();

        #endregion

        #region Constructors

        public BackendSlotsService(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
            if (inventoryStorage != null)
            {
                // Notifications for slot changes are raised from this storage event, not at the
                // moment of change.
                inventoryStorage.InventoryChanged += this.OnInventoryChanged;
            }
        }

        #endregion

        #region BackendInventoryService

        public override string MetadataKey
        {
            get { return "slots"; }
        }

        public override IDictionary<string, object> GetMetadata()
        {
            return this.slots.ToDictionary(slot => slot.Key, slot => (object)slot.Value.ToDictionary(kv => kv.Key, kv => (object)(long)kv.Value));
        }

        protected override void ReadMetadata(IDictionary<string, object> metadata)
        {
            this.slots.Clear();
            if (metadata == null)
            {
                return;
            }

            foreach (KeyValuePair<string, object> slot in metadata)
            {
                Dictionary<string, int> slotItems = BackendHelpers.GetIntsDictionarySafely(metadata, slot.Key);
                if (slotItems == null)
                {
                    continue;
                }
                // Loading drops non-positive counts and ids no longer in inventory, and creates a
                // slot only once it keeps an item.
                foreach (KeyValuePair<string, int> slotItem in slotItems.Where(kv => kv.Value > 0 && this.InventoryStorage.GetInventoryItemById(kv.Key) != null))
                {
                    this.GetSlot(slot.Key, true)[slotItem.Key] = slotItem.Value;
                }
            }
        }

        protected override void OnInventoryTransactionApplied(IBackendInventoryChanges transaction)
        {
            // Ids and slots are snapshotted with ToArray because trimming can remove entries and
            // whole slots during the loops.
            foreach (string inventoryItemId in this.slots.Values.SelectMany(slot => slot.Keys).Distinct().ToArray())
            {
                int held = this.GetHeldCount(inventoryItemId);
                foreach (KeyValuePair<string, Dictionary<string, int>> slot in this.slots.ToArray())
                {
                    int count;
                    if (!slot.Value.TryGetValue(inventoryItemId, out count))
                    {
                        continue;
                    }

                    // The held count is handed out to slots in the order this.slots enumerates
                    // them. If held falls to 3 with slots A:2 and B:2, A keeps 2 and B drops to 1;
                    // a slot cut to 0 loses the entry.
                    int kept = Math.Min(count, held);
                    held -= kept;
                    if (kept == count)
                    {
                        continue;
                    }

                    this.SetCountInSlot(slot.Key, inventoryItemId, kept);
                    this.changedNames.Add(slot.Key);
                    this.changedNames.Add(inventoryItemId);
                }
            }
        }

        #endregion

        #region IBackendSlotsService

        public int GetCountInSlot(string inventoryItemId, string slotLabel)
        {
            Dictionary<string, int> slot = this.GetSlot(slotLabel, false);
            int count;
            // Returns 0 for a null id, an unknown slot, or an item not in that slot.
            return slot != null && inventoryItemId != null && slot.TryGetValue(inventoryItemId, out count) ? count : 0;
        }

        public int GetCountInSlots(string inventoryItemId)
        {
            return inventoryItemId == null ? 0 : this.slots.Values.Sum(slot => slot.ContainsKey(inventoryItemId) ? slot[inventoryItemId] : 0);
        }

        public IDictionary<string, int> GetInevntoryItemSlots(string inventoryItemId)
        {
            return this.slots.Where(slot => inventoryItemId != null && slot.Value.ContainsKey(inventoryItemId))
                .ToDictionary(slot => slot.Key, slot => slot.Value[inventoryItemId]);
        }

        public IDictionary<string, int> GetSlotInevntoryItems(string slotLabel)
        {
            Dictionary<string, int> slot = this.GetSlot(slotLabel, false);
            // Returns a copy, so callers cannot change the stored slot.
            return slot != null ? new Dictionary<string, int>(slot) : new Dictionary<string, int>();
        }

        public IPromise<IBackendSlotsUpdateOperation> UpdateSlots(string slotLabel, IDictionary<string, int> inevntoryItemsUpdates)
        {
            // Single-slot form; the values are deltas, not target counts.
            return this.UpdateSlots(new Dictionary<string, IDictionary<string, int>> { { slotLabel, inevntoryItemsUpdates } });
        }

        public IPromise<IBackendSlotsUpdateOperation> UpdateSlots(IDictionary<string, IDictionary<string, int>> slotsUpdates)
        {
            var transaction = new BackendSlotsUpdateOperation(this.InventoryStorage);
            // For each pair of slot label and item id, the new count after the deltas are applied.
            var updated = new Dictionary<KeyValuePair<string, string>, int>();
            return this.Perform<IBackendSlotsUpdateOperation>(transaction, () =>
            {
                if (slotsUpdates == null)
                {
                    return;
                }

                var inSlots = new Dictionary<string, int>();
                foreach (KeyValuePair<string, IDictionary<string, int>> slotUpdates in slotsUpdates)
                {
                    // A null or empty slot label, or an id not in inventory, throws before
                    // anything is queued for commit; a null inner map is skipped.
                    if (string.IsNullOrEmpty(slotUpdates.Key))
                    {
                        throw new ArgumentException("Slot label is not defined");
                    }
                    if (slotUpdates.Value == null)
                    {
                        continue;
                    }

                    foreach (KeyValuePair<string, int> update in slotUpdates.Value)
                    {
                        if (this.InventoryStorage.GetInventoryItemById(update.Key) == null)
                        {
                            throw new ArgumentException(string.Format("Inventory item {{{0}}} is not in inventory", update.Key));
                        }

                        var key = new KeyValuePair<string, string>(slotUpdates.Key, update.Key);
                        int count;
                        if (!updated.TryGetValue(key, out count))
                        {
                            count = this.GetCountInSlot(update.Key, slotUpdates.Key);
                        }
                        // The delta is added to the current count, and going below zero throws, as
                        // with a slot holding 2 and a delta of -3. A result of exactly 0 later
                        // removes the entry.
                        count += update.Value;
                        if (count < 0)
                        {
                            throw new InvalidOperationException(string.Format("Inventory item {{{0}}} is not in slot {{{1}}}", update.Key, slotUpdates.Key));
                        }
                        updated[key] = count;
                    }
                }

                foreach (string inventoryItemId in updated.Keys.Select(key => key.Value).Distinct())
                {
                    // The new total for the item is its counts in untouched slots plus the new
                    // counts. Example: held 4 and slot B has 2, so setting slot A to 3 gives 5 and
                    // throws.
                    int total = this.slots.Where(slot => !updated.ContainsKey(new KeyValuePair<string, string>(slot.Key, inventoryItemId)))
                        .Sum(slot => slot.Value.ContainsKey(inventoryItemId) ? slot.Value[inventoryItemId] : 0)
                        + updated.Where(kv => kv.Key.Value == inventoryItemId).Sum(kv => kv.Value);
                    if (total > this.GetHeldCount(inventoryItemId))
                    {
                        throw new InvalidOperationException(string.Format("Inventory item {{{0}}} is held fewer times than it is put in slots", inventoryItemId));
                    }
                }

                // Slots change only in the commit callback, and each touched pair is queued for
                // notification.
                this.DoOnCommit(transaction, () =>
                {
                    foreach (KeyValuePair<KeyValuePair<string, string>, int> kv in updated)
                    {
                        this.SetCountInSlot(kv.Key.Key, kv.Key.Value, kv.Value);
                        this.changedNames.Add(kv.Key.Key);
                        this.changedNames.Add(kv.Key.Value);
                    }
                });
            });
        }

        #endregion

        #region Helpers

        private int GetHeldCount(string inventoryItemId)
        {
            // Unknown ids count as 0 held; only committed Free and Blocked counts are included.
            return this.InventoryStorage.GetInventoryItemById(inventoryItemId) == null
                ? 0
                : this.InventoryStorage.GetInventoryItemCount(inventoryItemId, BackendInventoryItemCountType.Free | BackendInventoryItemCountType.Blocked, BackendInventoryItemCountState.Commited);
        }

        /// <summary>
        /// With guaranty true, a missing slot is created and stored; otherwise a missing slot
        /// returns null, as does a null label.
        /// </summary>
        private Dictionary<string, int> GetSlot(string slotLabel, bool guaranty)
        {
            Dictionary<string, int> slot;
            if (slotLabel == null)
            {
                return null;
            }
            if (!this.slots.TryGetValue(slotLabel, out slot) && guaranty)
            {
                slot = new Dictionary<string, int>();
                this.slots[slotLabel] = slot;
            }
            return slot;
        }

        private void SetCountInSlot(string slotLabel, string inventoryItemId, int count)
        {
            // A slot is created only for a positive count, so clearing an item from a missing slot
            // does nothing.
            Dictionary<string, int> slot = this.GetSlot(slotLabel, count > 0);
            if (slot == null)
            {
                return;
            }

            if (count > 0)
            {
                slot[inventoryItemId] = count;
                return;
            }

            slot.Remove(inventoryItemId);
            // Emptied slots are removed, so GetMetadata writes no empty entries.
            if (slot.Count == 0)
            {
                this.slots.Remove(slotLabel);
            }
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnInventoryChanged(IBackendInventoryChanges transaction)
        {
            // Names are copied and the list cleared before raising, so names queued while handlers
            // run wait for the next event; each name is raised once.
            string[] changed = this.changedNames.Distinct().ToArray();
            this.changedNames.Clear();
            foreach (string name in changed)
            {
                this.NotifyPropertyChanged(name);
            }
        }

        private void NotifyPropertyChanged(string propertyName = "")
        {
            // Raised only when a handler is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
