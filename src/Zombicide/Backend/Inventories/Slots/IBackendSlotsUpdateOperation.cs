/*
 * Marks inventory changes that update slots and adds no members of its own.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Slots
{
    public interface IBackendSlotsUpdateOperation : IBackendInventoryChanges
    {
    }
}
