/*
 * Builds the inventory catalog from server resources. It keeps only resources whose Type is one of
 * seven fixed names, wraps each in a BackendInventoryCatalogItem, and indexes it by Id. The base
 * catalog reads this index through GetItems.
 */
using System;
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories
{
    using Catalogs;

    public class BackendInventoryCatalog : BackendCatalog<IBackendInventoryCatalogItem>, IBackendInventoryCatalog
    {
        public BackendInventoryCatalog(IEnumerable<BaseResource> sources)
        {
            foreach (var source in sources)
            {
                // string.Equals here is ordinal and case-sensitive, so "item" or an unlisted type
                // such as "Reward" is skipped.
                if( string.Equals( source.Type, RESOURCE_TYPE_FOR_ACHIEVEMENT) 
                    || string.Equals(source.Type, RESOURCE_TYPE_FOR_CURRENCY) 
                    || string.Equals(source.Type, RESOURCE_TYPE_FOR_GACHAS) 
                    || string.Equals(source.Type, RESOURCE_TYPE_FOR_IAPS_PACKAGES) 
                    || string.Equals(source.Type, RESOURCE_TYPE_FOR_ITEMS) 
                    || string.Equals(source.Type, RESOURCE_TYPE_FOR_ITEMS_PACKAGES) 
                    || string.Equals(source.Type, RESOURCE_TYPE_FOR_ITEMS_SETTINGS))
                {
                    BackendInventoryCatalogItem catalogItem = new BackendInventoryCatalogItem(source, this);
                    // SortedList.Add throws when two kept sources produce the same Id.
                    this.items.Add(catalogItem.Id, catalogItem);
                }
            }
        }

        protected override SortedList<string, IBackendInventoryCatalogItem> GetItems()
        {
            return this.items;
        }

        /// <summary>
        /// The SortedList keeps the items ordered by their Id keys.
        /// </summary>
        private readonly SortedList<string, IBackendInventoryCatalogItem> items = new SortedList<string, IBackendInventoryCatalogItem>();
        private const string RESOURCE_TYPE_FOR_ACHIEVEMENT = "Achievement";
        private const string RESOURCE_TYPE_FOR_CURRENCY = "Currency";
        private const string RESOURCE_TYPE_FOR_GACHAS = "GachaConfig";
        private const string RESOURCE_TYPE_FOR_IAPS_PACKAGES = "IAPPackage";
        private const string RESOURCE_TYPE_FOR_ITEMS = "Item";
        private const string RESOURCE_TYPE_FOR_ITEMS_PACKAGES = "ItemPackage";
        private const string RESOURCE_TYPE_FOR_ITEMS_SETTINGS = "Setting";
    }

}
