using System.ComponentModel;
using Selrolor.Playlive.Entities;

namespace Selrolor.Jaldator.Backend.Inventories
{
    public interface IBackendInventoryItem : IBackendInventoryBaseResource, INotifyPropertyChanged
    {
        Item CatalogItem { get; }
        IBackendInventory Inventory { get; }
    }
}
