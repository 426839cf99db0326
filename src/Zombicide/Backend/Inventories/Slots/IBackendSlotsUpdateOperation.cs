namespace Selrolor.Zombicide.Backend.Inventories.Slots
{
    /// <summary>
    /// Result of an update of the slots (which inventory items are put in which slot).
    /// </summary>
    public interface IBackendSlotsUpdateOperation : IBackendInventoryChanges
    {
    }
}
