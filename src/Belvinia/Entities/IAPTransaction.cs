/*
 * Models an in-app purchase transaction as a relation element: the common relation fields come
 * from RelationElement, and a nested property bag carries the application id, package id, real
 * price, status and reason as strings. The properties getter wraps the raw properties dictionary
 * in a PropertyCollection on first read and caches that wrapper. The setter replaces the cache and
 * writes the wrapper's Data back. ToDictionary writes the base fields first and then appends
 * properties.
 */
using System.Collections.Generic;
using System;
using Belvinia.Entities;

namespace Belvinia.Entities {

    /// <summary>
    /// Entity object represents IAPTransaction-typed resource.
    /// </summary>
    [Serializable]
    public class IAPTransaction : RelationElement {

        /// <summary>
        /// Cache for the wrapped properties. It stays null until a read finds a properties entry or
        /// the setter runs, so a missing entry is looked up again on every get.
        /// </summary>
        PropertyCollection propertiesInstance = null;

        #region Resource's generic properties

        /// <summary>
        /// Fixed filter string for this type. JsonIgnore keeps this computed value out of
        /// Newtonsoft JSON output.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        /// <summary>
        /// Gets resource type in search format
        /// </summary>
        /// <returns></returns>
        public override string TypeInFilter { get { return "Transaction.IAP"; } }

        /// <summary>
        /// Collection of properties of this resource
        /// </summary>

        public PropertyCollection properties
        {
            get {
                if (propertiesInstance == null)
                {
                    var d = getAsDict("properties");
                    // With no properties entry the getter returns null without caching, so an
                    // entry added later is still picked up.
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
                propertiesInstance = value;
                // Null clears both the cache and the stored entry. Otherwise the wrapper's Data,
                // not the wrapper itself, goes into this entity's data.
                if (value == null) setValue("properties", null);
                else setValue("properties", value.Data);
            }
        }

        #endregion

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var res = base.ToDictionary(skipNulls);

            // Reads through the properties getter, so this call also builds and caches the wrapper
            // if it was not built yet.
            AddValueToDictionary("properties", this.properties, skipNulls, ref res);

            return res;
        }


        #region Nested classes

        /// <summary>
        /// Describes information about resource properties.
        /// </summary>
        [Serializable]
        public class PropertyCollection : DictionaryBasedEntity {

            /// <summary>
            /// Unity application_id.
            /// </summary>
            public string application_id
            {
                get { return this.getValueOrDefault<string>("application_id"); }
                set { this.setValue("application_id", value); }
            }

            /// <summary>
            /// Item package ID.
            /// </summary>
            public string package_id
            {
                get { return this.getValueOrDefault<string>("package_id"); }
                set { this.setValue("package_id", value); }
            }

            /// <summary>
            /// Item package real price.
            /// </summary>
            public string price_real
            {
                get { return this.getValueOrDefault<string>("price_real"); }
                set { this.setValue("price_real", value); }
            }

            /// <summary>
            /// Status of transaction "fail" or "success".
            /// </summary>
            public string status
            {
                get { return this.getValueOrDefault<string>("status"); }
                set { this.setValue("status", value); }
            }

            /// <summary>
            /// Reason of transaction status.
            /// </summary>
            public string reason
            {
                get { return this.getValueOrDefault<string>("reason"); }
                set { this.setValue("reason", value); }
            }

            public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
            {
                // Starts from an empty dictionary rather than base output, so only these five keys
                // appear; any other keys held in Data are left out.
                var res = new Dictionary<string, object>();

                AddValueToDictionary("application_id", this.application_id, skipNulls, ref res);
                AddValueToDictionary("package_id", this.package_id, skipNulls, ref res);
                AddValueToDictionary("price_real", this.price_real, skipNulls, ref res);
                AddValueToDictionary("status", this.status, skipNulls, ref res);
                AddValueToDictionary("reason", this.reason, skipNulls, ref res);

                return res;
            }
        }
        #endregion
    }
}
