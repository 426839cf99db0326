/*
 * Exposes the string key an object uses in inventory metadata.
 */
namespace Selrolor.Zombicide.Backend.Inventories
{
    public interface IBackendInventoryMetadataKey
    {
        string MetadataKey { get; }
    }
}
