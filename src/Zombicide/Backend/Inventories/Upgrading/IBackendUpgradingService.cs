/*
 * Interface for item upgrades. It lists upgrades by catalog label or by inventory item id, starts
 * an upgrade for a price, and finishes or speeds up an upgrade; each operation resolves
 * asynchronously.
 */
using RSG;
using System.Collections.Generic;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Inventories.Upgrading
{
    public interface IBackendUpgradingService : 
        IBackendInventoryService
    {
        IEnumerable<ItemUpgrade> GetCatalogItemUpgrades(string label);
        IEnumerable<ItemUpgrade> GetInventoryItemUpgrades(string id);

        IPromise<IBackendUpgradingFinishOperation> Finish(ItemUpgrade itemUpgrade);
        /// <summary>
        /// Speedup and Upgrade take an optional list of unique item ids in addition to their price.
        /// The list is null by default.
        /// </summary>
        IPromise<IBackendUpgradingFinishOperation> Speedup(ItemUpgrade itemUpgrade, Price price, IEnumerable<string> uniqueItemsIds = null);
        IPromise<IBackendUpgradingUpgradeOperation> Upgrade(string label, UpgradePrice price, IEnumerable<string> uniqueItemsIds = null);
    }
}
