/*
 * Moves quantities of items between the Free and Blocked count types, and each call builds one
 * transaction that the base service's Perform runs. The single-label overloads wrap their
 * arguments in a one-element sequence. Every public method ends in ChangeCountType, with the
 * direction set by its from and to types. ChangeCountType lets AddItemCount take the quantity off
 * the source type, then adds exactly what was taken from each inventory item to the target type,
 * so the split across items follows what AddItemCount chose. A null sequence gives a transaction
 * with no changes.
 */
using System.Collections.Generic;
using RSG;

namespace Selrolor.Zombicide.Backend.Inventories.Blocking
{
    public class BackendBlockingService : BackendInventoryService, IBackendBlockingService
    {
        public BackendBlockingService(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }

        #region IBackendBlockingService

        public IPromise<IBackendInventoryCountTypeChangeTransaction> BlockInInventory(string label, uint quantity, IList<string> uniqueItemsIds = null)
        {
            return this.BlockInInventory(new[] { new KeyValuePair<string, uint>(label, quantity) }, uniqueItemsIds);
        }

        public IPromise<IBackendInventoryCountTypeChangeTransaction> BlockInInventory(IEnumerable<KeyValuePair<string, uint>> items, IList<string> uniqueItemsIds = null)
        {
            return this.ChangeCountType(items, BackendInventoryItemCountType.Free, BackendInventoryItemCountType.Blocked, uniqueItemsIds);
        }

        public IPromise<IBackendInventoryCountTypeChangeTransaction> UnblockInInventory(string label, uint quantity, IList<string> uniqueItemsIds = null)
        {
            return this.UnblockInInventory(new[] { new KeyValuePair<string, uint>(label, quantity) }, uniqueItemsIds);
        }

        public IPromise<IBackendInventoryCountTypeChangeTransaction> UnblockInInventory(IEnumerable<KeyValuePair<string, uint>> items, IList<string> uniqueItemsIds = null)
        {
            return this.ChangeCountType(items, BackendInventoryItemCountType.Blocked, BackendInventoryItemCountType.Free, uniqueItemsIds);
        }

        #endregion

        /// <summary>
        /// For each label it first records the transaction's pending source-type change for every
        /// matching inventory item. Earlier entries with the same label may already have changed
        /// those items, so the difference measured after AddItemCount isolates this entry's share.
        /// </summary>
        private IPromise<IBackendInventoryCountTypeChangeTransaction> ChangeCountType(IEnumerable<KeyValuePair<string, uint>> items,
            BackendInventoryItemCountType fromType, BackendInventoryItemCountType toType, IList<string> uniqueItemsIds)
        {
            var transaction = new BackendInventoryCountTypeChangeTransaction(this.InventoryStorage);
            return this.Perform<IBackendInventoryCountTypeChangeTransaction>(transaction, () =>
            {
                if (items == null)
                {
                    return;
                }

                foreach (KeyValuePair<string, uint> item in items)
                {
                    IList<BackendInventoryItem> inventoryItems = this.GetInventoryItems(item.Key, uniqueItemsIds);
                    var changesBefore = new int[inventoryItems.Count];
                    for (int i = 0; i < inventoryItems.Count; i++)
                    {
                        changesBefore[i] = transaction.GetInventoryItemCountChange(inventoryItems[i], fromType);
                    }

                    // The quantity is negated so that AddItemCount lowers the source type; the
                    // target type is raised afterwards from the measured differences, not from
                    // this value.
                    this.AddItemCount(transaction, item.Key, -(int)item.Value, fromType, uniqueItemsIds);
                    for (int i = 0; i < inventoryItems.Count; i++)
                    {
                        // Example: an item's pending Free change is -1 from an earlier entry and
                        // becomes -4 after this entry, so moved is -1 - (-4) = 3 and the item gets
                        // +3 Blocked.
                        int moved = changesBefore[i] - transaction.GetInventoryItemCountChange(inventoryItems[i], fromType);
                        // Items that AddItemCount did not touch give zero and get no target-type
                        // change.
                        if (moved != 0)
                        {
                            transaction.AddCountChange(inventoryItems[i], toType, moved);
                        }
                    }
                }
            });
        }
    }
}
