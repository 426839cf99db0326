/*
 * Player inventory facade: a string-keyed catalog of inventory items that initializes, raises
 * change notifications, and gathers the per-feature inventory services together with the profile,
 * resources and time. Item counts can be read by catalog label or by inventory id, filtered by
 * count-type and count-state flags. Listeners learn the outcome of changes through
 * InventoryChanged or InventoryFailed, both of which receive the change set.
 */
using System;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Backend.Inventories.Blocking;
using Selrolor.Zombicide.Backend.Inventories.DirectModifications;
using Selrolor.Zombicide.Backend.Inventories.Gachas;
using Selrolor.Zombicide.Backend.Inventories.MutableItems;
using Selrolor.Zombicide.Backend.Inventories.PeriodicRewards;
using Selrolor.Zombicide.Backend.Inventories.Purchases;
using Selrolor.Zombicide.Backend.Inventories.Refilling;
using Selrolor.Zombicide.Backend.Inventories.Slots;
using Selrolor.Zombicide.Backend.Profiles;
using Selrolor.Zombicide.Backend.Resources;
using Selrolor.Zombicide.Backend.Times;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories
{
    public interface IBackendInventory : IBackendCatalogGeneric<BackendInventoryItem>, IInitializable, INotifyPropertyChanged
    {
        IBackendInventoryAchievementsService Achievements { get; }
        IBackendBlockingService Blocking { get; }
        IBackendInventoryCatalog Catalog { get; }
        IBackendDirectModificationService DirectModification { get; }
        IBackendGachasService Gachas { get; }
        IBackendMutableItemsService MutableItems { get; }
        IBackendPurchaseService Purchase { get; }
        IBackendSlotsService Slots { get; }
        IBackendRefillService Refilling { get; }
        IBackendPeriodicRewardsService PeriodicRewards { get; }
        IBackendProfile Profile { get; }
        IBackendResourcesCatalog Resources { get; }
        IBackendTime Time { get; }
        
        /// <summary>
        /// Both events pass an IBackendInventoryChanges, so a listener can read IsSuccess, Error
        /// and the count and content changes from the same object.
        /// </summary>
        event Action<IBackendInventoryChanges> InventoryChanged;
        event Action<IBackendInventoryChanges> InventoryFailed;

        /// <summary>
        /// Label-based lookups go through the catalog item and id-based lookups through the
        /// inventory item. Both take flag sets, so one call can name combined kinds such as
        /// Free|Blocked (3); the state defaults to User (Commited plus optimistic bits, 25).
        /// </summary>
        int GetCatalogItemCount(string label, BackendInventoryItemCountType type, BackendInventoryItemCountState state = BackendInventoryItemCountState.User);
        int GetInventoryItemCount(string id, BackendInventoryItemCountType type, BackendInventoryItemCountState state = BackendInventoryItemCountState.User);

        /// <summary>
        /// Returns the catalog resource for a label, typed to whichever BaseResource subtype the
        /// caller names.
        /// </summary>
        T GetCatalogResource<T>(string label) where T : BaseResource;
        BackendInventoryItem GetInventoryItemById(string id);
        BackendInventoryItem GetInventoryItemByLabel(string label);

        /// <summary>
        /// Uniqueness can be requested for an inventory item, a catalog label or a catalog Item
        /// directly.
        /// </summary>
        BackendInventoryCatalogItemUniqueness GetInventoryItemUniqueness(BackendInventoryItem inventoryItem);
        BackendInventoryCatalogItemUniqueness GetCatalogItemUniqueness(string label);
        BackendInventoryCatalogItemUniqueness GetCatalogItemUniqueness(Item catalogItem);
    }
}
