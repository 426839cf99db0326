namespace Selrolor.Jaldator.Backend.Inventories
{
    public interface IBackendInventoryMetadataKey
    {
        string MetadataKey { get; }
    }
}
