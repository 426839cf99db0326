/*
 * Gacha draws paid with a DrawPrice, for one label or a batch of label and price pairs, with
 * optional unique item ids and a free-form userData string; each call returns a promise of a gacha
 * draw transaction.
 */
using System.Collections.Generic;
using RSG;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories.Gachas
{
    public interface IBackendGachasService : IBackendInventoryService
    {
        IPromise<IBackendInventoryGachaDrawTransaction> Draw(string label, DrawPrice price,
            IEnumerable<string> uniqueItemsIds = null, string userData = null);

        IPromise<IBackendInventoryGachaDrawTransaction> Draw(IEnumerable<KeyValuePair<string, DrawPrice>> draws,
            IEnumerable<string> uniqueItemsIds = null, string userData = null);
    }
}
