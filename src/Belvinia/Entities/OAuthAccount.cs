/*
 * Holds one external-service account link as key-value fields: ids, user name, provider name,
 * account id, creation time, user id and a free-form properties dictionary. Every property reads
 * and writes the entity's data directly, with no caching. ToDictionary copies all eight fields
 * into a new dictionary in a fixed order and passes skipNulls through for each one.
 */
using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// Represent an external service authentication entity model.
    /// </summary>
    [Serializable]
    public class OAuthAccount : DictionaryBasedEntity
    {
        /// <summary>
        /// The public parameterless constructor lets callers build an account with an object
        /// initializer and fill in fields through the setters.
        /// </summary>
        public OAuthAccount() { }

        public string id
        {
            get
            {
                return getValueOrDefault<string>("id");
            }
            set
            {
                setValue("id", value);
            }
        }

        public string application_id
        {
            get
            {
                return getValueOrDefault<string>("application_id");
            }
            set
            {
                setValue("application_id", value);
            }
        }

        public string user_name
        {
            get
            {
                return getValueOrDefault<string>("user_name");
            }
            set
            {
                setValue("user_name", value);
            }
        }

        public string provider_name
        {
            get
            {
                return getValueOrDefault<string>("provider_name");
            }
            set
            {
                setValue("provider_name", value);
            }
        }

        public string account_id
        {
            get
            {
                return getValueOrDefault<string>("account_id");
            }
            set
            {
                setValue("account_id", value);
            }
        }


        /// <summary>
        /// Typed DateTime? so an absent creation time can be null, which a plain DateTime could not
        /// represent.
        /// </summary>
        public DateTime? created
        {
            get
            {
                return getValueOrDefault<DateTime?>("created");
            }
            set
            {
                setValue("created", value);
            }
        }

        public string user_id
        {
            get
            {
                return getValueOrDefault<string>("user_id");
            }
            set
            {
                setValue("user_id", value);
            }
        }

        public Dictionary<string, object> properties
        {
            get
            {
                // Fetched with getAsDict on every read; this class keeps no copy of its own.
                return getAsDict("properties");
            }
            set
            {
                setValue("properties", value);
            }
        }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            // A fresh dictionary is built on each call, so adding or removing keys in the result
            // does not change this account.
            var dict = new Dictionary<string, object>();

            AddValueToDictionary("id", id, skipNulls, ref dict);
            AddValueToDictionary("application_id", application_id, skipNulls, ref dict);
            AddValueToDictionary("user_name", user_name, skipNulls, ref dict);
            AddValueToDictionary("provider_name", provider_name, skipNulls, ref dict);
            AddValueToDictionary("account_id", account_id, skipNulls, ref dict);
            AddValueToDictionary("created", created, skipNulls, ref dict);
            AddValueToDictionary("user_id", user_id, skipNulls, ref dict);
            AddValueToDictionary("properties", properties, skipNulls, ref dict);

            return dict;
        }
    }
}
