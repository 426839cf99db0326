/*
 * Tags the metadata-update kind of upgrading operation and declares no members of its own.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Upgrading
{
    public interface IBackendUpgradingMetadataUpdateOperation : IBackendUpgradingOperation
    {
    }
}
