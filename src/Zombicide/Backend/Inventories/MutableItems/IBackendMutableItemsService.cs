/*
 * Interface for a service that reads mutable inventory items and changes their key-value
 * properties asynchronously. It raises property-change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;
using RSG;

namespace Selrolor.Zombicide.Backend.Inventories.MutableItems
{
    public interface IBackendMutableItemsService :
        IBackendInventoryService,
        INotifyPropertyChanged
    {
        IEnumerable<BackendMutableItem> GetMutableItems();
        /// <summary>
        /// Items can be looked up either by their own mutable item id or by an inventory item id.
        /// </summary>
        BackendMutableItem GetMutableItemByMutableItemId(string mutableItemId);
        BackendMutableItem GetMutableItemByInventoryItemId(string inventoryItemId);
        IPromise<IBackendMutableItemsUpdateOperation> UpdateProperties(string mutableItemId, string key, object value);
        /// <summary>
        /// The batch overload sets several properties and can remove keys. The removed argument
        /// defaults to null.
        /// </summary>
        IPromise<IBackendMutableItemsUpdateOperation> UpdateProperties(string mutableItemId, IEnumerable<KeyValuePair<string, object>> properties, IEnumerable<string> removed = null);
    }
}
