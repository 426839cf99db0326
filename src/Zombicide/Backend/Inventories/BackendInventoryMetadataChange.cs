/*
 * Describes one metadata change: its container, key, inventory item, operation and a value typed
 * as object, so any payload fits.
 */
namespace Selrolor.Zombicide.Backend.Inventories
{
    public struct BackendInventoryMetadataChange
    {
        public BackendInventoryMetadataChangeContainers Container;
        public string Key;
        public BackendInventoryItem InventoryItem;
        public BackendInventoryMetadataChangeOperations Operation;
        public object Value;
    }
}
