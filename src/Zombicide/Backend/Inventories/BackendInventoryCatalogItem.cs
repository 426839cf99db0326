/*
 * Wraps one server resource as a catalog entry, naming it by the resource Label. It reads the
 * store id and the package contents from the resource's content.
 */
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Catalogs;

namespace Selrolor.Zombicide.Backend.Inventories
{
    public class BackendInventoryCatalogItem : BackendCatalogItem<IBackendInventoryCatalog>, IBackendInventoryCatalogItem
    {
        #region IBackendInventoryCatalogItem
        public IList<AddedValue>    AddedItems      { get; private set; }
        public string               StoreId         { get; private set; }
        public BaseResource         ServerResource  { get; private set; }
        #endregion

        public BackendInventoryCatalogItem(BaseResource serverResource, IBackendInventoryCatalog parent) : base(serverResource.Label, parent)
        {
            this.ServerResource = serverResource;

            // Both lookups read the same content dictionary. StoreId comes from "store_id", and
            // AddedItems is built from the package items listed there.
            var contentSafely = BackendHelpers.GetContentSafely(serverResource);
            this.StoreId = BackendHelpers.GetStringSafely(contentSafely, "store_id");
            this.AddedItems = BackendHelpers.GetAddedValues(BackendHelpers.GetPackageItemsSafely(contentSafely));
        }
    }
}
