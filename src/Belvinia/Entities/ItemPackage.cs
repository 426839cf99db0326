/*
 * Models an item package: a tradeable resource whose content holds the added values granted on
 * purchase ("items") and its price list ("price"). Prices serves ITradeable and AddedValues serves
 * IAddedValueContainer, and both read through the lazily created Content wrapper. Each list is
 * converted from the raw data on its first read and cached afterwards.
 */
using System.Collections.Generic;
using Belvinia.Entities;
using System;

namespace Belvinia.Entities
{
	/// <summary>
	/// ItemPackage resource.
	/// Contains ItemPackage model properties and methods.
	/// </summary>
	[Serializable]
	public class ItemPackage : Resource, ITradeable, IAddedValueContainer
    {
		/// <summary>
		/// Cached Content wrapper over the "content" dictionary.
		/// </summary>
		Content contentInstance = null;

		public Content content
		{
			get
			{
				// Wraps the "content" dictionary on first access; a missing dictionary returns
				// null without caching.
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
		public override string TypeInFilter { get { return "ItemPackage"; } }
        #endregion

        #region ITradeable implementation

		[Newtonsoft.Json.JsonIgnore]
        public List<Price> Prices
        {
            // Returns null when the package has no content.
            get { return (this.content != null) ? this.content.price : null; }
        }
        #endregion

        #region IAddedValueContainer implementation

		[Newtonsoft.Json.JsonIgnore]
        public List<AddedValue> AddedValues
        {
            // AddedValues maps to the content's "items" list, the items and currency granted on
            // purchase.
            get { return (this.content != null) ? this.content.items : null; }
        }
        #endregion

        #region Dictionary converting
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var res = base.ToDictionary(skipNulls);
			// Passes the Content entity itself, unlike Item, which passes a flattened dictionary.
			AddValueToDictionary("content", this.content, skipNulls, ref res);
			return res;
        }
        #endregion

        #region Nested classes

        /// <summary>
        /// Describes nested object items in ItemPackage model.
        /// </summary>
        [Serializable]
        public class Content : DictionaryBasedEntity
        {
            /// <summary>
            /// Cached AddedValue list for "items".
            /// </summary>
            List<AddedValue> i = null;
            /// <summary>
            /// Items and currency which you would get upon purchase.
            /// </summary>
            public List<AddedValue> items
            {
                get {
                    // Converts "items" once; a null result is retried on the next read.
                    if (this.i == null)
                    {
                        this.i = this.convertToList<AddedValue>("items");
                    }
                    return this.i;
                }
                set {
                    this.i = value;
                    this.setValue("items", value);
                }
            }

            /// <summary>
            /// Cached Price list for "price".
            /// </summary>
            List<Price> prices = null;
            /// <summary>
            /// Package price in one or more currencies.
            /// </summary>
            public List<Price> price
            {
                get {
                    if (this.prices == null)
                    {
                        // Each element is built with Price.ConvertToPrice, as in Item.
                        this.prices = this.convertToList<Price>("price", Price.ConvertToPrice);
                    }
                    return this.prices;
                }
                set {
                    this.prices = value;
                    // Stores the list both in the cache and in the data, so reads and ToDictionary
                    // see the same list.
                    this.setValue("price", value);
                }
            }

            /// <summary>
            /// Dictionary defining the object.
            /// </summary>
            /// <param name="skipNulls">If true, skips null fields.</param>
            /// <returns>Dictionary.</returns>
            public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
            {
                // Emits only items and price, the two fields this content defines.
                var res = new Dictionary<string, object>();
                AddValueToDictionary("items", this.items, skipNulls, ref res);
                AddValueToDictionary("price", this.price, skipNulls, ref res);
                return res;
            }
        }
        #endregion
    }
}
