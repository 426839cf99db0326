/*
 * Buys and sells an item by label at a given Price, each returning a promise of its own
 * transaction type; the quantity defaults to 1 and unique ids are optional.
 */
using System.Collections.Generic;
using RSG;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories.Exchanges
{
    public interface IBackendExchangesService : IBackendInventoryService
    {
        IPromise<IBackendInventoryBuyTransaction> Buy(string label, Price price, int quantity = 1, IEnumerable<string> uniqueItemsIds = null);
        IPromise<IBackendInventorySellTransaction> Sell(string label, Price price, int quantity = 1, IEnumerable<string> uniqueItemsIds = null);
    }
}
