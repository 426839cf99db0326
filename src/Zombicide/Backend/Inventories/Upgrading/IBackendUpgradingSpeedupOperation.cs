namespace Selrolor.Zombicide.Backend.Inventories.Upgrading
{
    /// <summary>
    /// Result of finishing an upgrade of an item before its time, for a price.
    /// </summary>
    public interface IBackendUpgradingSpeedupOperation : IBackendUpgradingFinishOperation
    {
    }
}
