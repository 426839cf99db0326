namespace Selrolor.Zombicide.Backend.Inventories.Upgrading
{
    /// <summary>
    /// Result of an update of the metadata of an upgrade.
    /// </summary>
    public interface IBackendUpgradingMetadataUpdateOperation : IBackendUpgradingOperation
    {
    }
}
