/*
 * Describes a relation import: a relation ID, the IDs of the elements to add, the relation type,
 * and a list of property dictionaries for the relation_type resource. It is a plain
 * dictionary-backed entity, not a Resource, so ToDictionary emits only these four fields.
 * Properties are filtered out of the raw list on first read and then cached.
 */
using System.Collections.Generic;

namespace Belvinia.Entities
{ 
    public class RelationImport: DictionaryBasedEntity
    {
        /// <summary>
        /// Cached properties list; set on the first successful read or on assignment.
        /// </summary>
        List<Dictionary<string, object>> propertiesInstance = null;

        /// <summary>
        /// Relation id.
        /// </summary>
        public string relation_id
        {
            get { return this.getValueOrDefault<string>("relation_id"); }
            set { this.setValue("relation_id", value); }
        }

        /// <summary>
        /// Added element id array.
        /// </summary>
        public string[] element_ids
        {
            get { return this.getValueOrDefault<string[]>("element_ids");}
            set { this.setValue("element_ids", value); }
        }

        /// <summary>
        /// The type of added relations.
        /// </summary>
        public string relation_type
        {
            get { return this.getValueOrDefault<string>("relation_type"); }
            set { this.setValue("relation_type", value); }
        }

        /// <summary>
        /// relation_type resource properties.
        /// Key value list contains parameter names and values.
        /// </summary>
        public List<Dictionary<string, object>> properties
        {
            get
            {
                if (propertiesInstance == null)
                {
                    // A missing key returns null without caching.
                    if (!dataRepresentation.ContainsKey("properties"))
                    {
                        return null;
                    }

                    object contentObj = dataRepresentation["properties"];
                    var propertiesDict = contentObj as List<object>;

                    // Returns null when the stored value is not a List<object>, for example when
                    // it is a single dictionary.
                    if (propertiesDict == null)
                    {
                        return null;
                    }

                    propertiesInstance = new List<Dictionary<string, object>>();
                    for (int i = 0; i < propertiesDict.Count; i++)
                    {
                        // Elements that are not Dictionary<string, object> are dropped silently; a
                        // raw list of a dictionary, a string and another dictionary yields the two
                        // dictionaries.
                        var item = propertiesDict[i] as Dictionary<string, object>;
                        if (item != null)
                        {
                            propertiesInstance.Add(item);
                        }
                    }
                }
                return propertiesInstance;
            }
            set
            {
                this.propertiesInstance = value;
                // Caches the list and stores it in the data, so a later read returns it without
                // filtering again.
                this.setValue("properties", value);
            }
        }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var res = new Dictionary<string, object>();

            // Emits the four fields in a fresh dictionary; properties goes out as the filtered,
            // cached list.
            AddValueToDictionary("relation_id", relation_id, skipNulls, ref res);
            AddValueToDictionary("element_ids", element_ids, skipNulls, ref res);
            AddValueToDictionary("relation_type", relation_type, skipNulls, ref res);
            AddValueToDictionary("properties", properties, skipNulls, ref res);

            return res;
        }
    }
}
