using System.Collections.Generic;

namespace Selrolor.Jaldator.Backend.Inventories.MutableItems
{
    public interface IBackendMutableItem : IBackendInventoryBaseResource
    {
        ICollection<string> InventoryItemIds { get; }
    }
}
