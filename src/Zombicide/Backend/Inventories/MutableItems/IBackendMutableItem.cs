/*
 * Inventory resource that also holds a collection of inventory item ids.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Inventories.MutableItems
{
    public interface IBackendMutableItem : IBackendInventoryBaseResource
    {
        ICollection<string> InventoryItemIds { get; }
    }
}
