/*
 * Represents an inventory resource as an item-ID-to-amount map stored under properties.items. The
 * "properties" dictionary is lazily wrapped in a PropertyCollection, and its "items" entry is
 * converted into an ItemsCollection of uint amounts. Items is a shortcut over that chain and
 * creates the PropertyCollection when written without one. CreateEmpty builds the whole chain up
 * front, and ToDictionary writes properties back out through the PropertyCollection's own
 * ToDictionary.
 */
using System.Collections.Generic;
using Belvinia.Entities;
using System;
using System.Runtime.Serialization;

namespace Belvinia.Entities {

    /// <summary>
    /// Entity object represents Inventory-typed resource.
    /// </summary>
    [Serializable]
    public class Inventory : RelationElement {

        /// <summary>
        /// Cached PropertyCollection wrapper over the "properties" dictionary.
        /// </summary>
        PropertyCollection propertiesInstance = null;
        /// <summary>
        /// Empty Inventory initializer.
        /// </summary>
        /// <returns>Empty Inventory object.</returns>
        public static Inventory CreateEmpty()
        {
            // The nested initializer assigns items before the PropertyCollection is attached, so
            // its Data already holds the empty items map when it is stored under "properties".
            return new Inventory() { properties = new PropertyCollection() { items = new ItemsCollection() } };
        }

        #region Resource's generic properties

        [Newtonsoft.Json.JsonIgnore]
        /// <summary>
        /// Gets resource type in search format
        /// </summary>
        /// <returns></returns>
        public override string TypeInFilter { get { return "Inventory"; } }

        /// <summary>
        /// Collection of properties of this resource
        /// </summary>

        public PropertyCollection properties
        {
            get {
                // Wraps the "properties" dictionary on first access; a null result is not cached,
                // so a later read retries.
                if (propertiesInstance == null)
                {
                    var d = getAsDict("properties");
                    if (d == null)
                    {
                        return null;
                    }
                    propertiesInstance = new PropertyCollection();
                    propertiesInstance.Data = d;
                }
                return propertiesInstance;
            }
            set {
                // The wrapper's Data dictionary is stored under "properties", so the wrapper and
                // the resource data stay in step.
                propertiesInstance = value;
                if (value == null) setValue("properties", null);
                else setValue("properties", value.Data);
            }
        }

        #endregion
        [Newtonsoft.Json.JsonIgnore]
        public ItemsCollection Items 
        {
            get
            {
                // Returns null when the inventory has no properties.
                return (this.properties != null) ? this.properties.items : null;
            }
            set
            {
                // Writing Items with no properties creates a PropertyCollection through the
                // properties setter, so it is recorded in the data before items is set on it.
                if (this.properties == null)
                {
                    this.properties = new PropertyCollection();
                }
                this.properties.items = value;
            }
        }
        
        #region Dictionary converting
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var res = base.ToDictionary(skipNulls);

            // The nested ToDictionary is called with its default skipNulls of false, whatever
            // skipNulls this method receives.
            AddValueToDictionary("properties", (this.properties != null) ? this.properties.ToDictionary() : null, skipNulls, ref res);

            return res;
        }
        #endregion


        #region Nested classes
        /// <summary>
        /// Describes information about resource properties.
        /// </summary>
        [Serializable]
        public class PropertyCollection : DictionaryBasedEntity
        {
            ItemsCollection itemsInstance = null;

            /// <summary>
            /// Inventory items.
            /// In keys - item IDs.
            /// In values - amounts.
            /// </summary>
            public ItemsCollection items
            {
                get
                {
                    // On first read, converts the raw "items" dictionary and writes the resulting
                    // ItemsCollection back under "items", replacing the raw map.
                    if (this.itemsInstance == null)
                    {
                        var d = this.getAsDict("items");
                        // If "items" is absent, FromDict returns null; null is then stored and the
                        // conversion runs again on the next read.
                        this.itemsInstance = ItemsCollection.FromDict(d);
                        this.setValue("items", this.itemsInstance);
                    }
                    return this.itemsInstance;
                }
                set
                {
                    this.itemsInstance = value;
                    this.setValue("items", value);
                }
            }

            /// <summary>
            /// Dictionary defining the object.
            /// </summary>
            /// <param name="skipNulls">If true, skips null fields.</param>
            /// <returns>Dictionary.</returns>
            public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
            {
                var res = new Dictionary<string, object>();
                // Emits the ItemsCollection itself under "items".
                AddValueToDictionary("items", this.items, skipNulls, ref res);
                return res;
            }
        }

        /// <summary>
        /// Inventory items
        /// </summary>
        [Serializable]
        public class ItemsCollection : Dictionary<string, uint>
        {
            public ItemsCollection() : base() { }

            /// <summary>
            /// Serialization constructor passed through to Dictionary, needed by the Serializable
            /// attribute.
            /// </summary>
            public ItemsCollection(SerializationInfo info, StreamingContext context) : base(info, context) { }

            public static ItemsCollection FromDict(System.Collections.Generic.IDictionary<string, object> d)
            {
                // A null source gives a null collection rather than an empty one.
                if (d == null)
                {
                    return null;
                }

                ItemsCollection res = new ItemsCollection();

                if (d != null)
                {
                    foreach (var item in d)
                    {
                        try {
                            // Convert.ToUInt32 accepts numbers and numeric strings, for example
                            // "5" gives 5, and turns a null value into 0. Values that are not
                            // convertible throw InvalidCastException, are logged and skipped;
                            // overflow and format errors are not caught.
                            uint val = System.Convert.ToUInt32(item.Value);
                            res[item.Key] = val;
                        }
                        catch (System.InvalidCastException)
                        {
                            Log.Debug(string.Format("Can't cast {0} to uint(key: {1}).", item.Value.ToString(), item.Key));
                        }
                    }
                }
                return res;
            }
        }
        #endregion
    }
}
