using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// Class containing all message properties and sender information.
    /// </summary>
    [Serializable]
    public class Message : DictionaryBasedEntity
    {
        public Message() { }

        /// <summary>
        /// Message unique ID.
        /// </summary>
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

        /// <summary>
        /// Application unique ID.
        /// </summary>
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

        /// <summary>
        /// Contains profile_id of message sender.
        /// </summary>
        public string sender
        {
            get
            {
                return getValueOrDefault<string>("sender");
            }
            set
            {
                setValue("sender", value);
            }
        }

        /// <summary>
        /// Message body.
        /// </summary>
        public string body
        {
            get
            {
                return getValueOrDefault<string>("body");
            }
            set
            {
                setValue("body", value);
            }
        }

        /// <summary>
        /// Contains status of message. Could be NEW or DELIVERED.
        /// </summary>
        public string status
        {
            // Status and delivery_mode are plain strings; nothing here limits them to the
            // documented values.
            get
            {
                return getValueOrDefault<string>("status");
            }
            set
            {
                setValue("status", value);
            }
        }

        /// <summary>
        /// Contains profile_id of message receiver. Could be empty due to delivery_mode
        /// </summary>
        public string destination
        {
            get
            {
                return getValueOrDefault<string>("destination");
            }
            set
            {
                setValue("destination", value);
            }
        }

        /// <summary>
        /// In case of scheduled message, this field points to the Schedule_Entity unique id
        /// </summary>
        public string schedule_id
        {
            get
            {
                return getValueOrDefault<string>("schedule_id");
            }
            set
            {
                setValue("schedule_id", value);
            }
        }

        /// <summary>
        /// Detemine the message time of destruction.
        /// </summary>
        public DateTime? expires
        {
            get
            {
                // Nullable: a message with no expiry reads as null.
                return getValueOrDefault<DateTime?>("expires");
            }
            set
            {
                setValue("expires", value);
            }
        }


        /// <summary>
        /// Date and time of message creation
        /// </summary>
        public DateTime created
        {
            // Unlike expires, this is not nullable, so a missing value cannot surface as null
            // through this property.
            get
            {
                return getValueOrDefault<DateTime>("created");
            }
            set
            {
                setValue("created", value);
            }
        }

        /// <summary>
        /// Possible options are: SINGLE and MULTIPLE. Multiple mode is used to create a copy of message for each profile in destination group
        /// </summary>
        public string delivery_mode
        {
            get
            {
                return getValueOrDefault<string>("delivery_mode");
            }
            set
            {
                setValue("delivery_mode", value);
            }
        }

        /// <summary>
        /// Application specific data
        /// </summary>
        public Dictionary<string, object> properties
        {
            // Not cached: each read goes back to the raw "properties" entry.
            get
            {
                return getAsDict("properties");
            }
            set
            {
                setValue("properties", value);
            }
        }

        /// <summary>
        /// Lists every field in declaration order; keys in the raw data beyond these eleven are not
        /// emitted.
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var dict = new Dictionary<string, object>();

            AddValueToDictionary("id", id, skipNulls, ref dict);
            AddValueToDictionary("application_id", application_id, skipNulls, ref dict);
            AddValueToDictionary("sender", sender, skipNulls, ref dict);
            AddValueToDictionary("body", body, skipNulls, ref dict);
            AddValueToDictionary("status", status, skipNulls, ref dict);
            AddValueToDictionary("destination", destination, skipNulls, ref dict);
            AddValueToDictionary("schedule_id", schedule_id, skipNulls, ref dict);
            AddValueToDictionary("expires", expires, skipNulls, ref dict);
            // created is boxed from a non-nullable DateTime, so the value handed over here is
            // never null.
            AddValueToDictionary("created", created, skipNulls, ref dict);
            AddValueToDictionary("delivery_mode", delivery_mode, skipNulls, ref dict);
            AddValueToDictionary("properties", properties, skipNulls, ref dict);

            return dict;
        }
    }
}
