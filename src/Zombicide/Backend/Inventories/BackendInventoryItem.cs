/*
 * Represents one inventory entry tied to a catalog Item. Unique catalog items get a freshly
 * generated Id for each instance, so several copies can coexist. Non-unique items reuse the
 * catalog Id, so there is one entry per catalog item. Entries are stored under
 * "items/{Label}/{Id}", and subscribers can be notified of property changes on request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories
{

    public class BackendInventoryItem : BackendInventoryBaseResource, IBackendInventoryItem
    {
		#region BackendInventoryItem
		public Item CatalogItem { get; private set; }
		#endregion

		#region BackendInventoryItem ( Item catalogItem, BackendInventory inventory, IDictionary metadata = null )
		public BackendInventoryItem( Item catalogItem, IBackendInventory inventory, IDictionary<string, object> metadata = null) : base( inventory, metadata )
        {
            this.CatalogItem      = catalogItem;

            // This is false when there is no catalog item or when the inventory is not an
            // IBackendInventoryStorage. In either case the item is treated as non-unique.
            bool isUnique           =
                        this.CatalogItem != null 
                    &&  this.Inventory as IBackendInventoryStorage != null
                    && (this.Inventory as IBackendInventoryStorage).GetCatalogItemUniqueness( this.CatalogItem ).IsUnique;

            // An Id from metadata always wins. Otherwise a unique item gets a new Id and a
            // non-unique one gets the catalog Id. The Label falls back to the catalog label the
            // same way.
            Id                    = Id   ?? ( isUnique ? BackendHelpers.GenerateId() : ( this.CatalogItem != null ? this.CatalogItem.Id : null ) );
            Label                 = Label ?? ( this.CatalogItem != null ? this.CatalogItem.Label : null );
            Type                    = Type  ?? TypeIdentifier;
        }

		public const string TypeIdentifier = "InventoryItem";
		#endregion

        #region IBackendInventoryItem
        public override string                      MetadataKey
        {
	        get
            {
		        // Both Id and Label are required. The label comes first in the path, so Id "a1"
		        // with Label "sword" gives "items/sword/a1".
		        return	string.IsNullOrEmpty( Id )  ||  string.IsNullOrEmpty( Label )
			        ? 	null
			        :	string.Format(                    METADATA_KEY_FORMAT,	Id, Label);
            }
        }
        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region NotifyPropertyChanged
        /// <summary>
        /// Notifies property changed.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        public void NotifyPropertyChanged(string propertyName = "")
        {
            // With no subscribers, nothing is raised.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
        private const string METADATA_KEY_FORMAT = "items/{1}/{0}";
    }

}
