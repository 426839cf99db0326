/*
 * Marker interface that types mutable-item update operations over IBackendInventoryChanges.
 */
namespace Selrolor.Zombicide.Backend.Inventories.MutableItems
{
    public interface IBackendMutableItemsUpdateOperation : IBackendInventoryChanges
    {
    }
}
