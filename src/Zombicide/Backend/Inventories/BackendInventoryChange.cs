/*
 * Carries the details of one inventory count change: the inventory, item, transaction, catalog
 * item, signed delta and which count it targets. It also defines two enums for metadata change
 * containers and operations.
 */
namespace Selrolor.Zombicide.Backend.Inventories
{
    public struct BackendInventoryChange
    {
        public IBackendInventory Inventory;
        public BackendInventoryItem InventoryItem;
        public BackendInventoryChanges InventoryTransaction;
        public bool IsVirtual;
        public IBackendInventoryCatalogItem CatalogItem;
        public int Delta;
        public BackendInventoryItemCountType DeltaType;
        public BackendInventoryChangeOperations Operations;
    }

    /// <summary>
    /// Each member is a distinct power of two, so members can be combined with bitwise OR.
    /// </summary>
    public enum BackendInventoryMetadataChangeContainers
    {
        Entity = 1 << 0,
        Content = 1 << 1,
        Properties = 1 << 2,
    }

    public enum BackendInventoryMetadataChangeOperations
    {
        Update = 1 << 0,
        Remove = 1 << 1,
    }
}
