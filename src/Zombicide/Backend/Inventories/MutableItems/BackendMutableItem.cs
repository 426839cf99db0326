/*
 * Groups inventory item ids under one resource, with the id list kept in its content under an
 * "inventory_items" key. The constructor keeps any id and type already present and fills missing
 * ones with a generated id and the MutableItem type. ToDictionary copies the live id list back
 * into the content before serializing, so edits to InventoryItemIds are saved.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selrolor.Zombicide.Backend.Inventories.MutableItems
{
    public class BackendMutableItem : BackendInventoryBaseResource, IBackendMutableItem
    {
        #region Constants

        public const string TypeIdentifier = "MutableItem";

        private const string CONTENT_KEY_FOR_INVENTORY_ITEMS = "inventory_items";

        private const string METADATA_KEY_FORMAT = "mutable_items/{1}/{0}";

        #endregion

        #region Constructors

        public BackendMutableItem(IBackendInventory inventory, IDictionary<string, object> metadata)
            : base(inventory, metadata)
        {
            this.Id = this.Id ?? BackendHelpers.GenerateId();
            this.Type = this.Type ?? TypeIdentifier;
            List<string> inventoryItemIds = BackendHelpers.GetStringsListSafely(this.Content, CONTENT_KEY_FOR_INVENTORY_ITEMS);
            // A content without the key gives an empty list, so the collection is never null.
            this.InventoryItemIds = inventoryItemIds ?? new List<string>();
        }

        #endregion

        #region IBackendMutableItem

        public ICollection<string> InventoryItemIds { get; private set; }

        public override string MetadataKey
        {
            get
            {
                // The format puts the label before the id, so label "bag" and id "a1" give
                // "mutable_items/bag/a1"; if either is missing the key is null.
                return string.IsNullOrEmpty(this.Id) || string.IsNullOrEmpty(this.Label)
                    ? null
                    : string.Format(METADATA_KEY_FORMAT, this.Id, this.Label);
            }
        }

        #endregion

        #region IDictConvertable

        public override IDictionary<string, object> ToDictionary()
        {
            this.Content[CONTENT_KEY_FOR_INVENTORY_ITEMS] = this.InventoryItemIds.Cast<object>().ToList();
            return base.ToDictionary();
        }

        #endregion
    }
}
