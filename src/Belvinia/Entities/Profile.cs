using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// Describes a profile model.
    /// 
    /// Please note that script language binding parsed profile object into different structure, so some newly added application profiles will not be done inside this class.
    /// </summary>
    [Serializable]
    public class Profile : AbstractProfile
    {
        public Profile() : base()
        {
        }

        public Dictionary<string, object> properties
        {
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
        /// Not part of JSON or ToDictionary output; it is held only on this object.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Dictionary<string, Inventory.ItemsCollection> Inventories { get; set; }

        public override T GetKeyValueProperty<T>(string propertyName)
        {
            // Throws KeyNotFoundException when the key is missing and InvalidCastException when
            // the stored value is not a T.
            return (T)properties[propertyName];
        }

        public override void SetKeyValueProperty<T>(string propertyName, T value)
        {
            properties[propertyName] = value;
        }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var dict = base.ToDictionary(skipNulls);

            AddValueToDictionary("properties", properties, skipNulls, ref dict);

            return dict;
        }
    }
}
