namespace Selrolor.Zombicide.Backend.Inventories.Upgrading
{
    /// <summary>
    /// Result of starting an upgrade of an item.
    /// </summary>
    public interface IBackendUpgradingUpgradeOperation : IBackendUpgradingOperation
    {
    }
}
