/*
 * A speedup is treated as a finish operation: it inherits that contract and adds nothing.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Upgrading
{
    public interface IBackendUpgradingSpeedupOperation : IBackendUpgradingFinishOperation
    {
    }
}
