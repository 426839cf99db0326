using System.Collections.Generic;
using Belvinia.Entities;
using System;


namespace Belvinia.Entities
{
	/// <summary>
	/// Item package with price denominated in real money.
	/// </summary>
	[Serializable]
	public class IAPPackage : Resource, IAddedValueContainer
    {
		/// <summary>
		/// Cached wrapper for "content". It stays null until content is first read or assigned.
		/// </summary>
		Content contentInstance = null;

		public Content content
		{
			get
			{
				if (this.contentInstance == null)
				{
					// When the "content" entry is missing, null is returned and nothing is cached,
					// so the next read tries again.
					var d = this.getAsDict("content");
					if (d == null) return null;

					this.contentInstance = new Content();
					this.contentInstance.Data = d;
				}
				return this.contentInstance;
			}
			set
			{
				this.contentInstance = value;
				// The plain dictionary is stored rather than the wrapper. Null clears the entry.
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
		public override string TypeInFilter { get { return "IAPPackage"; } }
		#endregion

		#region IAddedValueContainer implementation

		[Newtonsoft.Json.JsonIgnore]
        public List<AddedValue> AddedValues
        {
            // Null whenever the package has no content.
            get { return (this.content != null) ? this.content.added_value : null; }
        }

		[Newtonsoft.Json.JsonIgnore]
        public string StoreID
        {
            // Null whenever the package has no content.
            get { return (this.content != null) ? this.content.store_id : null; }
        }

		#endregion

		#region Dictionary converting
		public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var res = base.ToDictionary(skipNulls);
			// The Content object itself is passed, not a dictionary built from it.
			AddValueToDictionary("content", this.content, skipNulls, ref res);
			return res;
		}
        #endregion

        #region Nested classes
        /// <summary>
        /// Describes content of IAPPackage resource type.
        /// </summary>
        [Serializable]
        public class Content : DictionaryBasedEntity
        {
            /// <summary>
            /// Denotes Store in which package is sold ("GooglePlay", "AppleAppStore" etc).
            /// You may set your own values to this property, but keep the original values in mind.
            /// </summary>
            public string store
            {
                get { return this.getValueOrDefault<string>("store"); }
                set { this.setValue("store", value); }
            }

            /// <summary>
            /// Product IDs in Stores (different for Store and for Platform).
            /// </summary>
            public string store_id
            {
                get { return this.getValueOrDefault<string>("store_id"); }
                set { this.setValue("store_id", value); }
            }

            /// <summary>
            /// Cached parse of "added_value". The getter and setter keep it in step with the stored
            /// entry.
            /// </summary>
            List<AddedValue> av = null;
            /// <summary>
            /// Set of items and currency added to user inventory during purchase.
            /// </summary>
            public List<AddedValue> added_value
            {
                get {
                    if (this.av == null)
                    {
                        // Parsed once. Later reads return this same list instance.
                        this.av = this.convertToList<AddedValue>("added_value");
                    }
                    return this.av;
                }
                set {
                    this.av = value;
                    this.setValue("added_value", value);
                }
            }
        }
        #endregion
    }
}
