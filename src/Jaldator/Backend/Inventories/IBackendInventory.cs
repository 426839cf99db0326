using System;
using System.ComponentModel;
using Selrolor.Jaldator.Backend.Catalogs;
using Selrolor.Jaldator.Backend.Inventories.Achievements;
using Selrolor.Jaldator.Backend.Inventories.Blocking;
using Selrolor.Jaldator.Backend.Inventories.DirectModifications;
using Selrolor.Jaldator.Backend.Inventories.Gachas;
using Selrolor.Jaldator.Backend.Inventories.MutableItems;
using Selrolor.Jaldator.Backend.Inventories.PeriodicRewards;
using Selrolor.Jaldator.Backend.Inventories.Purchases;
using Selrolor.Jaldator.Backend.Inventories.Refilling;
using Selrolor.Jaldator.Backend.Inventories.Slots;
using Selrolor.Jaldator.Backend.Profiles;
using Selrolor.Jaldator.Backend.Resources;
using Selrolor.Jaldator.Backend.Times;
using Selrolor.Jaldator.Backend.Types;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;

namespace Selrolor.Jaldator.Backend.Inventories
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
        
        event Action<IBackendInventoryChanges> InventoryChanged;
        event Action<IBackendInventoryChanges> InventoryFailed;

        int GetCatalogItemCount(string label, BackendInventoryItemCountType type, BackendInventoryItemCountState state = BackendInventoryItemCountState.User);
        int GetInventoryItemCount(string id, BackendInventoryItemCountType type, BackendInventoryItemCountState state = BackendInventoryItemCountState.User);

        T GetCatalogResource<T>(string label) where T : BaseResource;
        BackendInventoryItem GetInventoryItemById(string id);
        BackendInventoryItem GetInventoryItemByLabel(string label);

        BackendInventoryCatalogItemUniqueness GetInventoryItemUniqueness(BackendInventoryItem inventoryItem);
        BackendInventoryCatalogItemUniqueness GetCatalogItemUniqueness(string label);
        BackendInventoryCatalogItemUniqueness GetCatalogItemUniqueness(Item catalogItem);
    }
}
