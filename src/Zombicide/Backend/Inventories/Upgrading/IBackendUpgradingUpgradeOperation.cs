/*
 * Tags the upgrade kind of upgrading operation and adds no members beyond the base interface.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Upgrading
{
    public interface IBackendUpgradingUpgradeOperation : IBackendUpgradingOperation
    {
    }
}
