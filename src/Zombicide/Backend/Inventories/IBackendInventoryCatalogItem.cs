/*
 * Inventory catalog entry that links to its catalog and carries a list of added values, a store id
 * and the underlying server resource.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories
{
    public interface IBackendInventoryCatalogItem : IBackendCatalogItem<IBackendInventoryCatalog>
    {
        IList<AddedValue> AddedItems { get; }
        string StoreId { get; }
        BaseResource ServerResource { get; }
    }
}
