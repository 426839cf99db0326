/*
 * Reads whether a catalog item is unique from the "inventory_uniqueness" sub-dictionary of its
 * properties. That sub-dictionary holds an is_unique flag and an inheritance_label. An item counts
 * as unique only when the flag is true and a non-empty label is present.
 */
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;

namespace           Selrolor.Zombicide.Backend.Inventories
{

    public struct   BackendInventoryCatalogItemUniqueness
    {
        private const string FIELD_NAME_FOR_IS_UNIQUE          = "is_unique";
        private const string FIELD_NAME_FOR_INHERITANCE_LABEL  = "inheritance_label";
        private const string PROPERTY_KEY_FOR_UNIQUENESS       = "inventory_uniqueness";
        public  bool   IsUnique;
        public  string InheritanceLabel;

        /// <summary>
        /// A null catalog item gives the default struct, with IsUnique false and InheritanceLabel
        /// null.
        /// </summary>
        internal static BackendInventoryCatalogItemUniqueness FromCatalogItem( Item catalogItem )
        {
            BackendInventoryCatalogItemUniqueness result = new BackendInventoryCatalogItemUniqueness();

            if( catalogItem == null )
            {
                return result;
            }

            return FromDictionary( catalogItem.Properties );
        }

        internal static BackendInventoryCatalogItemUniqueness FromDictionary( IDictionary<string, object> dictionary )
        {
            BackendInventoryCatalogItemUniqueness result = new BackendInventoryCatalogItemUniqueness();

            IDictionary<string, object> uniqueness  = BackendHelpers.GetDictionarySafely( dictionary, PROPERTY_KEY_FOR_UNIQUENESS );

            bool? isUnique                          = BackendHelpers.GetBoolSafely( uniqueness, FIELD_NAME_FOR_IS_UNIQUE );
            // When no boolean is read, the flag defaults to false.
            result.IsUnique                         = isUnique.HasValue ? isUnique.Value : false;

            result.InheritanceLabel                 = BackendHelpers.GetStringSafely( uniqueness, FIELD_NAME_FOR_INHERITANCE_LABEL );

            // is_unique true with label "" or a missing label still ends as false. The label
            // itself is kept as read.
            result.IsUnique                         = result.IsUnique && !string.IsNullOrEmpty( result.InheritanceLabel );

            return result;
        }
    }

}
