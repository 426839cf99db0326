/*
 * Changes inventory items directly, with no price involved: it adds, removes or modifies items by
 * label, singly or in batches, and each call returns a promise of a direct-modify transaction.
 */
using System.Collections.Generic;
using RSG;

namespace Selrolor.Zombicide.Backend.Inventories.DirectModifications
{
    public interface IBackendDirectModificationService : IBackendInventoryService
    {
        /// <summary>
        /// The quantity defaults to 1, so AddToInventory(label) passes a quantity of one.
        /// </summary>
        IPromise<IBackendInventoryDirectModifyTransaction> AddToInventory(string label, uint quantity = 1);
        IPromise<IBackendInventoryDirectModifyTransaction> AddToInventory(IEnumerable<KeyValuePair<string, uint>> items);

        /// <summary>
        /// Signed counts let one batch carry both directions, for example a with +2 and b with -1;
        /// the overload below takes the same kind of change as two unsigned lists.
        /// </summary>
        IPromise<IBackendInventoryDirectModifyTransaction> ModifyFromInventory(IEnumerable<KeyValuePair<string, int>> items,
            IList<string> uniqueItemsIds = null);

        IPromise<IBackendInventoryDirectModifyTransaction> ModifyFromInventory(
            IEnumerable<KeyValuePair<string, uint>> addedItems, IEnumerable<KeyValuePair<string, uint>> removedItems,
            IList<string> uniqueItemsIds = null);

        /// <summary>
        /// Removal also defaults to a quantity of 1 and can name unique item ids.
        /// </summary>
        IPromise<IBackendInventoryDirectModifyTransaction> RemoveFromInventory(string label, uint quantity = 1,
            IList<string> uniqueItemsIds = null);

        IPromise<IBackendInventoryDirectModifyTransaction> RemoveFromInventory(IEnumerable<KeyValuePair<string, uint>> items,
            IList<string> uniqueItemsIds = null);
    }
}
