/*
 * Serves as the abstract base for all resource entities, mapping the common server fields (id,
 * visibility, labels, timestamps, creator, type, version, properties) onto keys of the underlying
 * dictionary. Subclasses supply TypeInFilter and extend ToDictionary with their own fields,
 * calling this implementation first. Version chooses between the top-level "version" field and
 * properties["version"], depending on the configured API version.
 */
using System;
using System.Collections.Generic;

namespace Belvinia.Entities
{
    /// <summary>
    /// Resource abstract entity.
    /// Contains Resource model properties and methods.
    /// </summary>
    [Serializable]
    public abstract class Resource : DictionaryBasedEntity
    {
        /// <summary>
        /// Resource unique ID.
        /// </summary>
        public string id
        {
            get { return this.getValueOrDefault<string>("id"); }
            set { this.setValue("id", value); }
        }
            
        /// <summary>
        /// Resource public status.
        /// </summary>
        public bool? is_public
        {
            get { return this.getValueOrDefault<bool?>("is_public"); }
            set { setValue("is_public", value); }
        }

        /// <summary>
        /// Resource description.
        /// </summary>
        public string description
        {
            get { return this.getValueOrDefault<string>("description"); }
            set { this.setValue("description", value); }
        }

        /// <summary>
        /// Resource label.
        /// </summary>
        public string label
        {
            get { return this.getValueOrDefault<string>("label"); }
            set { this.setValue("label", value); }
        }
            
        /// <summary>
        /// Creation datetime.
        /// </summary>
        public DateTime? creation_time
        {
            get { return this.getValueOrDefault<DateTime?>("creation_time"); }
            set { this.setValue("creation_time", value); }
        }

        /// <summary>
        /// Update datetime.
        /// </summary>
        public DateTime? update_time
        {
            get { return this.getValueOrDefault<DateTime?>("update_time"); }
            set { this.setValue("update_time", value); }
        }
            
        /// <summary>
        /// Created by.
        /// </summary>
        public string created_by
        {
            get { return this.getValueOrDefault<string>("created_by"); }
            set { this.setValue("created_by", value); }
        }

        /// <summary>
        /// Application ID that created the resource.
        /// </summary>
        public string application_id
        {
            get { return this.getValueOrDefault<string>("application_id"); }
            set { this.setValue("application_id", value); }
        }
            
        /// <summary>
        /// Resource type.
        /// </summary>
        public string resource_type
        {
            get { return this.getValueOrDefault<string>("resource_type"); }
            set { this.setValue("resource_type", value); }
        }

		/// <summary>
		/// Resource properties.
		/// </summary>
		public Dictionary<string, object> properties
            {
                // No caching: each read calls getAsDict again.
                get { return getAsDict("properties"); }
                set { setValue("properties", value); }
            }

		/// <summary>
		/// Resource version.
		/// </summary>
		public int version
		{
			get { return this.getValueOrDefault<int>("version"); }
			set { this.setValue("version", value); }
		}

		[Newtonsoft.Json.JsonIgnore]
		public int Version
		{
			get
			{
				// When the configured API version passes ServerSupportVersion against "2.5.7", the
				// top-level version is used. Otherwise the value comes from properties["version"]
				// through Convert.ToInt32 (for example "3" gives 3), or 0 when properties or the
				// key is missing.
				return VersionUtils.ServerSupportVersion(Settings.APIVersion, "2.5.7") ?
				this.version :
				(properties != null && properties.ContainsKey("version")) ?
				Convert.ToInt32(properties["version"]) :
				0;
			}
		}

		/// <summary>
		/// Each subclass returns its fixed type name, except CustomResource, which returns its
		/// stored resource_type.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
        /// <summary>
        /// Gets resource type in search format
        /// </summary>
        /// <returns></returns>
        public abstract string TypeInFilter { get; }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            // Builds the common fields into a new dictionary that subclass overrides then extend.
            var res = new Dictionary<string, object>();

            AddValueToDictionary("id", this.id, skipNulls, ref res);
            AddValueToDictionary("is_public", this.is_public, skipNulls, ref res);
            AddValueToDictionary("description", this.description, skipNulls, ref res);
            AddValueToDictionary("label", this.label, skipNulls, ref res);
            AddValueToDictionary("creation_time", this.creation_time, skipNulls, ref res);
            AddValueToDictionary("update_time", this.update_time, skipNulls, ref res);
            AddValueToDictionary("created_by", this.created_by, skipNulls, ref res);
            AddValueToDictionary("application_id", this.application_id, skipNulls, ref res);
            AddValueToDictionary("resource_type", this.resource_type, skipNulls, ref res);
			// version is a non-nullable int, so a value is always passed here.
			AddValueToDictionary("version", this.version, skipNulls, ref res);
			// properties is passed as the raw dictionary from getAsDict.
			AddValueToDictionary("properties", this.properties, skipNulls, ref res);

            return res;
        }
    }
}
