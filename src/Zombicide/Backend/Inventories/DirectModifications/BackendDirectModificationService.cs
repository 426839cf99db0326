/*
 * Changes item counts directly, with no price, and every public overload funnels into the signed
 * ModifyFromInventory so that one transaction carries all the changes. The unsigned overload turns
 * removed quantities into negative values and added quantities into positive values before that
 * call. Negative entries are taken from the Free count of the items matching the unique ids.
 * Positive entries go through AddItemCount's default parameters and ignore the unique ids.
 */
using System.Collections.Generic;
using System.Linq;
using RSG;

namespace Selrolor.Zombicide.Backend.Inventories.DirectModifications
{
    public class BackendDirectModificationService : BackendInventoryService, IBackendDirectModificationService
    {
        public BackendDirectModificationService(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }

        #region IBackendDirectModificationService

        public IPromise<IBackendInventoryDirectModifyTransaction> AddToInventory(string label, uint quantity = 1)
        {
            return this.AddToInventory(new[] { new KeyValuePair<string, uint>(label, quantity) });
        }

        public IPromise<IBackendInventoryDirectModifyTransaction> AddToInventory(IEnumerable<KeyValuePair<string, uint>> items)
        {
            // Passes the items as added and nothing as removed, and the unique ids are null as
            // well.
            return this.ModifyFromInventory(items, null, null);
        }

        public IPromise<IBackendInventoryDirectModifyTransaction> ModifyFromInventory(IEnumerable<KeyValuePair<string, int>> items, IList<string> uniqueItemsIds = null)
        {
            var transaction = new BackendInventoryDirectModifyTransaction(this.InventoryStorage);
            return this.Perform<IBackendInventoryDirectModifyTransaction>(transaction, () =>
            {
                if (items == null)
                {
                    return;
                }

                // Removals first: an item removed and added back is checked against what is held.
                foreach (KeyValuePair<string, int> item in items.Where(item => item.Value < 0))
                {
                    this.AddItemCount(transaction, item.Key, item.Value, BackendInventoryItemCountType.Free, uniqueItemsIds);
                }
                // Entries with a value of zero match neither filter, so they change nothing.
                foreach (KeyValuePair<string, int> item in items.Where(item => item.Value > 0))
                {
                    // Additions use AddItemCount's default count type and are not narrowed to the
                    // unique ids.
                    this.AddItemCount(transaction, item.Key, item.Value);
                }
            });
        }

        public IPromise<IBackendInventoryDirectModifyTransaction> ModifyFromInventory(IEnumerable<KeyValuePair<string, uint>> addedItems,
            IEnumerable<KeyValuePair<string, uint>> removedItems, IList<string> uniqueItemsIds = null)
        {
            var items = new List<KeyValuePair<string, int>>();
            // Removals go into the list first, but the signed overload splits the entries by sign
            // anyway, so list order does not change the result.
            if (removedItems != null)
            {
                items.AddRange(removedItems.Select(item => new KeyValuePair<string, int>(item.Key, -(int)item.Value)));
            }
            if (addedItems != null)
            {
                items.AddRange(addedItems.Select(item => new KeyValuePair<string, int>(item.Key, (int)item.Value)));
            }
            return this.ModifyFromInventory(items, uniqueItemsIds);
        }

        public IPromise<IBackendInventoryDirectModifyTransaction> RemoveFromInventory(string label, uint quantity = 1, IList<string> uniqueItemsIds = null)
        {
            return this.RemoveFromInventory(new[] { new KeyValuePair<string, uint>(label, quantity) }, uniqueItemsIds);
        }

        public IPromise<IBackendInventoryDirectModifyTransaction> RemoveFromInventory(IEnumerable<KeyValuePair<string, uint>> items, IList<string> uniqueItemsIds = null)
        {
            // The items are passed as removed with nothing added, so every entry becomes a
            // negative change.
            return this.ModifyFromInventory(null, items, uniqueItemsIds);
        }

        #endregion
    }
}
