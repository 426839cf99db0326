/*
 * Inventory resource bound to its catalog Item and owning inventory, with change notification.
 */
using System.ComponentModel;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories
{
    public interface IBackendInventoryItem : IBackendInventoryBaseResource, INotifyPropertyChanged
    {
        Item CatalogItem { get; }
        IBackendInventory Inventory { get; }
    }
}
