/*
 * Models an item resource with a lazily wrapped "content" dictionary holding a name, a
 * description, a price list and the zero_quantity_allowed_in_inventory flag. Prices exposes the
 * content price list for ITradeable. ToDictionary serializes the content through the Content
 * entity's own ToDictionary, after the common resource fields.
 */
using System.Collections.Generic;
using Belvinia.Entities;
using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// Item resource.
    /// Contains Item model properties and methods.
    /// </summary>
    [Serializable]
    public class Item: Resource, ITradeable
    {
		/// <summary>
		/// Cached Content wrapper over the "content" dictionary.
		/// </summary>
		Content contentInstance = null;

		public Content content
		{
			get
			{
				// Wraps the "content" dictionary on first access; when it is missing, null is
				// returned without caching, so later reads retry.
				if (this.contentInstance == null)
				{
					var d = this.getAsDict("content");
					if (d == null) return null;

					this.contentInstance = new Content();
					this.contentInstance.Data = d;
				}
				return this.contentInstance;
			}
			set
			{
				// Caches the wrapper and stores its Data under "content"; null clears both.
				this.contentInstance = value;
				if (value == null) this.setValue("content", null);
				else this.setValue("content", value.Data);
			}
		}

        #region Abstract implementation

		[Newtonsoft.Json.JsonIgnore]
		/// <summary>
		/// Gets resource type in search format.
		/// </summary>
		/// <returns></returns>
		public override string TypeInFilter { get { return "Item"; } }
        #endregion

        #region ITradeable implementation

		[Newtonsoft.Json.JsonIgnore]
        public List<Price> Prices
        {
            // Returns null when the item has no content, so callers must handle items without
            // prices.
            get { return (this.content != null) ? this.content.price : null; }
        }
        #endregion

		#region Dictionary converting
		public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var res = base.ToDictionary(skipNulls);
            // Content is flattened into a plain dictionary with the same skipNulls before being
            // added.
            AddValueToDictionary("content", (this.content != null) ? this.content.ToDictionary(skipNulls) : null, skipNulls, ref res);
            return res;
        }
        #endregion


        #region Nested classes

        /// <summary>
        /// Describes item content.
        /// </summary>
        [Serializable]
        public class Content : DictionaryBasedEntity
        {
            /// <summary>
            /// Item name.
            /// </summary>
            public string name
            {
                get { return this.getValueOrDefault<string>("name"); }
                set { this.setValue("name", value); }
            }

            /// <summary>
            /// Item description.
            /// </summary>
            public string description
            {
                get { return this.getValueOrDefault<string>("description"); }
                set { this.setValue("description", value); }
            }

            /// <summary>
            /// Item price convertible to one or more currencies.
            /// </summary>
            List<Price> priceVal = null;
            /// <summary>
            /// Converts the "price" entry once, building each element with Price.ConvertToPrice,
            /// then returns the cached list.
            /// </summary>
            public List<Price> price
            {
                get {
                    if (this.priceVal == null)
                    {
                        this.priceVal = this.convertToList<Price>("price", Price.ConvertToPrice);
                    }
                    return this.priceVal;
                }
                set {
                    // Caches the assigned list and stores it in the data, so later reads return
                    // this list without converting again.
                    this.priceVal = value;
                    this.setValue("price", value);
                }
            }

            /// <summary>
            /// Whether the item may stay in inventory with zero quantity.
            /// </summary>
            public bool? zero_quantity_allowed_in_inventory
            {
                get { return this.getValueOrDefault<bool?>("zero_quantity_allowed_in_inventory"); }
                set { this.setValue("zero_quantity_allowed_in_inventory", value); }
            }

            /// <summary>
            /// Dictionary defining the object.
            /// </summary>
            /// <param name="skipNulls">If true, skips null fields.</param>
            /// <returns>Dictionary.</returns>
            public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
            {
                // Emits the four content fields; price goes out as the cached list of Price
                // objects.
                var res = new Dictionary<string, object>();

                AddValueToDictionary("name", this.name, skipNulls, ref res);
                AddValueToDictionary("description", this.description, skipNulls, ref res);
                AddValueToDictionary("price", this.price, skipNulls, ref res);
                AddValueToDictionary("zero_quantity_allowed_in_inventory", this.zero_quantity_allowed_in_inventory, skipNulls, ref res);

                return res;
            }
        }
        #endregion
    }
}
