namespace Selrolor.Zombicide.Backend.Inventories.DirectModifications
{
    /// <summary>
    /// Result of a direct modification of the inventory (items added or removed without a price).
    /// </summary>
    public interface IBackendInventoryDirectModifyTransaction : IBackendInventoryChanges
    {
    }
}
