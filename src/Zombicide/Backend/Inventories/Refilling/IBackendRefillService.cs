using System.Collections.Generic;
using System.Linq;
using RSG;

namespace Selrolor.Zombicide.Backend.Inventories.Refilling
{
    /// <summary>
    /// IBackendRefillService primary intended for refillable entities infos and
    /// producing their appropriate inventory items.
    /// Service also provides refilling capability for refillable items as well. 
    /// </summary>
    public interface IBackendRefillService : 
        IBackendInventoryService
    {
        /// <summary>
        /// Returns the refillable item configuration from the catalog
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        BackendRefillConfiguration GetItemRefillConfiguration(string label);

        /// <summary>
        /// Returns the refillable item statuc and appropriate inventory
        /// items production information or null in case the requested item is not refillable
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        BackendRefillStatus GetItemRefillStatus(string label);

        /// <summary>
        /// Manually refilling inventory item by concrete label
        /// Refills all items in case velue of label param is string.Empty
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        IPromise<IBackendRefillTransaction> Refill(string label, 
            BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic);
        
        /// <summary>
        /// Manually refilling inventory items by collection of labels
        /// </summary>
        /// <param name="labels"></param>
        /// <returns></returns>
        IPromise<IBackendRefillTransaction> Refill(IEnumerable<string> labels, 
            BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic);
    }
}
