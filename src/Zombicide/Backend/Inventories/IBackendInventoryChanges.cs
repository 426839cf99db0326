/*
 * A change set that is itself a list of item changes and also splits them into count and content
 * changes, with a success flag, an error, the source inventory and the operation mode.
 */
using System;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Inventories
{
    public interface IBackendInventoryChanges : IList<BackendInventoryChange>
    {
        IList<BackendInventoryChange> CountChanges { get; }
        IList<BackendInventoryMetadataChange> ContentChanges { get; }
        Exception Error { get; }
        IBackendInventory Inventory { get; }
        bool IsSuccess { get; }
        BackendInventoryOperationMode TransactionMode { get; }
        /// <summary>
        /// Returns the int count change for one inventory item, limited to the given count type
        /// such as Blocked.
        /// </summary>
        int GetInventoryItemCountChange(BackendInventoryItem inventoryItem, BackendInventoryItemCountType deltaType);
    }
}
