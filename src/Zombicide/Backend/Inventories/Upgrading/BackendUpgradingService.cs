/*
 * Provides an upgrading service whose queries return no upgrades and whose actions settle
 * immediately. Finish calls Speedup with no price, and both Speedup and Upgrade return promises
 * that are already rejected with BackendNoPlaylive.NotImplementedException, so callers see the
 * outcome through the promise's rejection path rather than a thrown exception. Initialize resolves
 * at once, so inventory startup never waits on this service. The operation classes form a
 * hierarchy under BackendUpgradingOperation, which fixes the Pessimistic operation mode on
 * BackendInventoryChanges and carries the ItemUpgrade being acted on.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using RSG;

namespace Selrolor.Zombicide.Backend.Inventories.Upgrading
{
    /// <summary>
    /// Pairs an item label with a count and the kind of count that number represents.
    /// </summary>
    internal struct ItemUpgradeQuantityDistribution
    {
        public int Count;

        public BackendInventoryItemCountType CountType;

        public string Label;

        public ItemUpgradeQuantityDistribution(string label, int count, BackendInventoryItemCountType countType)
        {
            Label = label;
            Count = count;
            CountType = countType;
        }
    }

    public class BackendUpgradingService : BackendInventoryService, IBackendUpgradingService, IBackendInventoryService
    {
        /// <summary>
        /// Shared empty sequence returned by both upgrade queries, so callers get an enumerable
        /// that is never null and yields nothing.
        /// </summary>
        private static readonly IEnumerable<ItemUpgrade> EMPTY_ITEM_UPGRADES = Enumerable.Empty<ItemUpgrade>();

        public BackendUpgradingService(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }

        /// <summary>
        /// Returns the same empty sequence for every label, including null.
        /// </summary>
        public IEnumerable<ItemUpgrade> GetCatalogItemUpgrades(string label)
        {
            return EMPTY_ITEM_UPGRADES;
        }

        public IEnumerable<ItemUpgrade> GetInventoryItemUpgrades(string id)
        {
            return EMPTY_ITEM_UPGRADES;
        }

        /// <summary>
        /// Passes a null price so finishing follows the same path as a speedup and returns the same
        /// rejected promise.
        /// </summary>
        public IPromise<IBackendUpgradingFinishOperation> Finish(ItemUpgrade itemUpgrade)
        {
            return Speedup(itemUpgrade, null);
        }

        /// <summary>
        /// The promise is created already rejected, so resolve callbacks attached by callers never
        /// run; only rejection handlers see this result.
        /// </summary>
        public IPromise<IBackendUpgradingFinishOperation> Speedup(ItemUpgrade itemUpgrade, Price price, IEnumerable<string> uniqueItemsIds = null)
        {
            return Promise<IBackendUpgradingFinishOperation>.Rejected(BackendNoPlaylive.NotImplementedException);
        }

        /// <summary>
        /// Returns an already-rejected promise for any label, price or item ids, so callers must
        /// handle the rejection.
        /// </summary>
        public IPromise<IBackendUpgradingUpgradeOperation> Upgrade(string label, UpgradePrice price, IEnumerable<string> uniqueItemsIds = null)
        {
            return Promise<IBackendUpgradingUpgradeOperation>.Rejected(BackendNoPlaylive.NotImplementedException);
        }

        /// <summary>
        /// Resolves immediately without reading initializationState.
        /// </summary>
        public override IPromise Initialize(BackendInventoryInitializationState initializationState)
        {
            return Promise.Resolved();
        }
    }

    public class BackendUpgradingFinishOperation : BackendUpgradingOperation, IBackendUpgradingFinishOperation, IBackendUpgradingOperation, IBackendInventoryChanges, IList<BackendInventoryChange>, IEnumerable, ICollection<BackendInventoryChange>, IEnumerable<BackendInventoryChange>
    {
        public BackendUpgradingFinishOperation(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }
    }

    public class BackendUpgradingMetadataUpdateOperation : BackendUpgradingOperation, IBackendUpgradingMetadataUpdateOperation, IBackendUpgradingOperation, IBackendInventoryChanges, IList<BackendInventoryChange>, IEnumerable, ICollection<BackendInventoryChange>, IEnumerable<BackendInventoryChange>
    {
        public BackendUpgradingMetadataUpdateOperation(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }
    }

    /// <summary>
    /// Fixes the Pessimistic mode for the operation hierarchy; each subclass shown passes only the
    /// storage, so all of them inherit this mode.
    /// </summary>
    public abstract class BackendUpgradingOperation : BackendInventoryChanges, IBackendUpgradingOperation, IBackendInventoryChanges, IList<BackendInventoryChange>, IEnumerable, ICollection<BackendInventoryChange>, IEnumerable<BackendInventoryChange>
    {
        /// <summary>
        /// No constructor sets this, so it stays null until a caller assigns it.
        /// </summary>
        public ItemUpgrade ItemUpgrade { get; set; }

        public BackendUpgradingOperation(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage, BackendInventoryOperationMode.Pessimistic)
        {
        }
    }

    /// <summary>
    /// Derives from the finish operation, so a speedup can be used wherever a finish operation is
    /// expected.
    /// </summary>
    public class BackendUpgradingSpeedupOperation : BackendUpgradingFinishOperation, IBackendUpgradingSpeedupOperation, IBackendUpgradingFinishOperation, IBackendUpgradingOperation, IBackendInventoryChanges, IList<BackendInventoryChange>, IEnumerable, ICollection<BackendInventoryChange>, IEnumerable<BackendInventoryChange>
    {
        public BackendUpgradingSpeedupOperation(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }
    }

    public class BackendUpgradingUpgradeOperation : BackendUpgradingOperation, IBackendUpgradingUpgradeOperation, IBackendUpgradingOperation, IBackendInventoryChanges, IList<BackendInventoryChange>, IEnumerable, ICollection<BackendInventoryChange>, IEnumerable<BackendInventoryChange>
    {
        public BackendUpgradingUpgradeOperation(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }
    }
}
