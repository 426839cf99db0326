using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
    /// <summary>
    /// Entity object representing JSONSchema-typed resource (is used for restricting the structure of other resources).
    /// </summary>
    [Serializable]
    public class JSONSchema : Resource
    {
		/// <summary>
		/// Cached wrapper for "content". It stays null until content is first read or assigned.
		/// </summary>
		Content contentInstance = null;

        public Content content
        {
            get {
                if (this.contentInstance == null)
                {
                    var d = this.getAsDict("content");
                    // When the "content" entry is missing, null is returned and nothing is cached.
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


        #region Resource's generic properties

        /// <summary>
        /// Contains stringified Scheme.
        /// Only used for schema creation and updating.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string StringSchema { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        /// <summary>
        /// Gets resource type in search format
        /// </summary>
        /// <returns></returns>
        public override string TypeInFilter { get { return "JSONSchema"; } }

        #endregion

        #region Dictionary converting
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var res = base.ToDictionary(skipNulls);
            // The Content object itself is passed. StringSchema is not written, because it is
            // ignored for JSON and absent here.
            AddValueToDictionary("content", this.content, skipNulls, ref res);
            return res;
        }
        #endregion


        #region Nested classes

        /// <summary>
        /// Describes information for Content-typed entity.
        /// </summary>
        [Serializable]
        public class Content : DictionaryBasedEntity
        {
            /// <summary>
            /// Schema version (1.0, 2.0 etc.).
            /// </summary>
            public string version
            {
                get { return this.getValueOrDefault<string>("version"); }
                set { this.setValue("version", value); }
            }

            /// <summary>
            /// Resource schema in form of JSON-scheme dictionary.
            /// </summary>
            public Dictionary<string, object> schema
            {
                // A schema is returned only when the stored value is exactly a Dictionary<string,
                // object>. Any other type gives null.
                get { return (this.dataRepresentation.ContainsKey("schema")) ? this.dataRepresentation["schema"] as Dictionary<string, object> : null; }
                set { this.setValue("schema", value); }
            }

            public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
            {
                // Only "version" and "schema" are written. Other keys held in Data are left out.
                var res = new Dictionary<string, object>();
                AddValueToDictionary("version", this.version, skipNulls, ref res);
                AddValueToDictionary("schema", this.schema, skipNulls, ref res);
                return res;
            }
        }
        #endregion
    }
}
