/*
 * Storage layer behind the inventory: it holds inventory items by id, reads and writes per-item
 * counts for each count type, and takes change sets through methods named after the transaction
 * stages of begin, write, commit and rollback, or through a single atomic or deferred call. Items
 * can be created, looked up or guarantied from a catalog Item, and also looked up by label or id.
 * Three events let listeners see a change set before it is written, after it is applied, and when
 * the inventory changes.
 */
using System;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Inventories.Slots;
using Selrolor.Zombicide.Backend.Profiles;
using Selrolor.Zombicide.Backend.Resources;
using Selrolor.Zombicide.Backend.Times;
using RSG;
using Selrolor.Playlive;

namespace Selrolor.Zombicide.Backend.Inventories
{
    public interface IBackendInventoryStorage : IBackendCatalogGeneric<BackendInventoryItem>
    {
        IBackendInventory Inventory { get; }
        IBackendProfile Profile { get; }
        IBackendResourcesCatalog Resources { get; }
        IBackendSlotsService Slots { get; }
        IBackendTime Time { get; }
        
        event Action<IBackendInventoryChanges> InventoryChanged;
        event Action<IBackendInventoryChanges> AfterInventoryTransactionApply;
        event Action<IBackendInventoryChanges> BeforeInventoryTransactionWrite;

        int GetInventoryItemCount(string id, BackendInventoryItemCountType type, BackendInventoryItemCountState state);
        /// <summary>
        /// Set takes an absolute value and Update a signed delta, both for one count type of one
        /// item named by id.
        /// </summary>
        void SetInventoryCount(string id, int value, BackendInventoryItemCountType type);
        void UpdateInventoryCount(string id, int delta, BackendInventoryItemCountType type);
        
        /// <summary>
        /// AddInventoryTransaction returns nothing, whereas BeginInventoryTransaction returns a
        /// promise the caller can chain on.
        /// </summary>
        void AddInventoryTransaction(BackendInventoryChanges inventoryTransaction);
        IPromise BeginInventoryTransaction(BackendInventoryChanges inventoryTransaction);

        T GetCatalogResource<T>(string label) where T : BaseResource;
        int GetCatalogItemCount(string label, BackendInventoryItemCountType countType, BackendInventoryItemCountState countState = BackendInventoryItemCountState.User);
        int GetCatalogItemCount(Item catalogItem, BackendInventoryItemCountType countType, BackendInventoryItemCountState countState = BackendInventoryItemCountState.User);

        BackendInventoryCatalogItemUniqueness GetCatalogItemUniqueness(Item catalogItem);

        /// <summary>
        /// The commit, atomic and deferred entry points each take the change set and return an
        /// untyped promise, which only signals completion or failure.
        /// </summary>
        IPromise CommitInventoryTransaction(BackendInventoryChanges inventoryTransaction);
        IPromise PerformAtomicInventoryTransaction(BackendInventoryChanges inventoryTransaction);
        IPromise PerformDeferredInventoryTransaction(BackendInventoryChanges inventoryTransaction);

        /// <summary>
        /// Create, GetInventoryItemByCatalogItem and GuarantyInventoryItem each reach an inventory
        /// item from a catalog Item.
        /// </summary>
        BackendInventoryItem CreateInventoryItem(Item catalogItem);
        BackendInventoryItem GetInventoryItemByCatalogItem(Item catalogItem);
        BackendInventoryItem GetInventoryItemById(string id);

        BackendInventoryItem GetInventoryItemByLabel(string label);
        BackendInventoryCatalogItemUniqueness GetInventoryItemUniqueness(BackendInventoryItem inventoryItem);
        BackendInventoryItem GuarantyInventoryItem(Item catalogItem);

        /// <summary>
        /// Rollback and write also return untyped promises, like the other stage methods.
        /// </summary>
        IPromise RollbackInventoryTransaction(BackendInventoryChanges inventoryTransaction);
        IPromise WriteInventoryTransaction(BackendInventoryChanges inventoryTransaction);

        BackendInventoryNoPlaylive NoPlaylive { get; }
    }
}
