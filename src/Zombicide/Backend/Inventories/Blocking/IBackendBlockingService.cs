/*
 * Blocks and unblocks item quantities for one label or for label and quantity pairs, optionally
 * with unique item ids; each call returns a promise of a count-type change transaction.
 */
using System.Collections.Generic;
using RSG;

namespace Selrolor.Zombicide.Backend.Inventories.Blocking
{
    public interface IBackendBlockingService : IBackendInventoryService
    {
        /// <summary>
        /// The uint quantity rules out negative amounts at compile time, and uniqueItemsIds is null
        /// when it is omitted.
        /// </summary>
        IPromise<IBackendInventoryCountTypeChangeTransaction> BlockInInventory(string label, uint quantity, IList<string> uniqueItemsIds = null);
        IPromise<IBackendInventoryCountTypeChangeTransaction> BlockInInventory(IEnumerable<KeyValuePair<string, uint>> items, IList<string> uniqueItemsIds = null);
        IPromise<IBackendInventoryCountTypeChangeTransaction> UnblockInInventory(string label, uint quantity, IList<string> uniqueItemsIds = null);
        IPromise<IBackendInventoryCountTypeChangeTransaction> UnblockInInventory(IEnumerable<KeyValuePair<string, uint>> items, IList<string> uniqueItemsIds = null);
    }
}
