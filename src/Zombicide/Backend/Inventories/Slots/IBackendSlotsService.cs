/*
 * Interface for a notifying service that counts how many of each inventory item are held in named
 * slots and updates slot contents asynchronously.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RSG;

namespace Selrolor.Zombicide.Backend.Inventories.Slots
{
    public interface IBackendSlotsService :
        IBackendInventoryService,
        INotifyPropertyChanged
    {
        /// <summary>
        /// GetCountInSlot reads one slot for an item, while GetCountInSlots takes only the item id.
        /// </summary>
        int GetCountInSlot(string inventoryItemId, string slotLabel);
        int GetCountInSlots(string inventoryItemId);
        IDictionary<string, int> GetInevntoryItemSlots(string inventoryItemId);
        IDictionary<string, int> GetSlotInevntoryItems(string slotLabel);
        /// <summary>
        /// This overload updates one slot with item-id-to-count pairs. The other overload maps slot
        /// labels to such dictionaries.
        /// </summary>
        IPromise<IBackendSlotsUpdateOperation> UpdateSlots(string slotLabel, IDictionary<string, int> inevntoryItemsUpdates);
        IPromise<IBackendSlotsUpdateOperation> UpdateSlots(IDictionary<string, IDictionary<string, int>> slotsUpdates);
    }
}
