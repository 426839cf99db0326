namespace Selrolor.Zombicide.Backend.Inventories.Upgrading
{
    /// <summary>
    /// Result of finishing an upgrade of an item.
    /// </summary>
    public interface IBackendUpgradingFinishOperation : IBackendUpgradingOperation
    {
    }
}
