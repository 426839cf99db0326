/*
 * Tags the finish kind of upgrading operation and adds no members to the base contract.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Upgrading
{
    public interface IBackendUpgradingFinishOperation : IBackendUpgradingOperation
    {
    }
}
