/*
 * Defines the shared shape of relation elements and three concrete kinds of them. RelationElement
 * keeps seven common fields (ids, relation type, order, creation time, account id) in the entity's
 * key-value data, and it requires each subclass to supply a filter type string. Each of the three
 * subclasses below calls base.ToDictionary first and then appends its own properties entry.
 * AchievementProgress and BuyTransaction wrap the raw properties dictionary in typed nested
 * classes that are built on first read and cached. GenericRelationElement returns the raw
 * dictionary and reports its stored relation_type as its filter type.
 */
using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public abstract class RelationElement : DictionaryBasedEntity
    {
        /// <summary>
        /// Sets the inherited defaultIdFieldName to relation_id. Each subclass constructor here
        /// chains to this one, so they all share that setting.
        /// </summary>
        public RelationElement() : base()
        {
            defaultIdFieldName = "relation_id";
        }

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

        public string relation_id
        {
            get
            {
                return getValueOrDefault<string>("relation_id");
            }
            set
            {
                setValue("relation_id", value);
            }
        }

        public string element_id
        {
            get
            {
                return getValueOrDefault<string>("element_id");
            }
            set
            {
                setValue("element_id", value);
            }
        }

        public string relation_type
        {
            get
            {
                return getValueOrDefault<string>("relation_type");
            }
            set
            {
                setValue("relation_type", value);
            }
        }

        /// <summary>
        /// Typed int? so an element with no order can be told apart from one at order 0.
        /// </summary>
        public int? ord
        {
            get
            {
                return getValueOrDefault<int?>("ord");
            }
            set
            {
                setValue("ord", value);
            }
        }


        public DateTime? creation_time
        {
            get
            {
                return getValueOrDefault<DateTime?>("creation_time");
            }
            set
            {
                setValue("creation_time", value);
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
        /// Each concrete type must supply the type string used in filters. JsonIgnore keeps this
        /// computed value out of JSON output.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public abstract string TypeInFilter { get; }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            // Starts empty and adds only the seven common fields. Subclasses extend the returned
            // dictionary rather than rebuilding it.
            var dict = new Dictionary<string, object>();

            AddValueToDictionary("id", id, skipNulls, ref dict);
            AddValueToDictionary("relation_id", relation_id, skipNulls, ref dict);
            AddValueToDictionary("element_id", element_id, skipNulls, ref dict);
            AddValueToDictionary("relation_type", relation_type, skipNulls, ref dict);
            AddValueToDictionary("ord", ord, skipNulls, ref dict);
            AddValueToDictionary("creation_time", creation_time, skipNulls, ref dict);
            AddValueToDictionary("account_id", account_id, skipNulls, ref dict);

            return dict;
        }
    }

    [Serializable]
    public class AchievementProgress : RelationElement
    {
        private PropertyCollection propertiesInstance;

        public AchievementProgress() : base() { }

        [Newtonsoft.Json.JsonIgnore]
        public override string TypeInFilter { get { return "Achievement.Progress"; } }

        /// <summary>
        /// Returns an instance whose properties and progress are already set, so Progress reads as
        /// an empty collection rather than null. The initializer runs inner to outer: progress is
        /// assigned on the new PropertyCollection first, and then the properties setter caches it
        /// and stores its Data.
        /// </summary>
        public static AchievementProgress CreateEmpty()
        {
            return new AchievementProgress { properties = new PropertyCollection { progress = new ProgressCollection() } };
        }

        public PropertyCollection properties
        {
            get
            {
                if (propertiesInstance == null)
                {
                    var props = getAsDict("properties");
                    // A missing entry returns null uncached, so a properties entry that appears
                    // later is still found.
                    if (props == null)
                    {
                        return null;
                    }

                    propertiesInstance = new PropertyCollection();
                    propertiesInstance.Data = props;

                }
                return propertiesInstance;
            }
            set
            {
                propertiesInstance = value;
                // Null clears the stored entry. Otherwise the wrapper's Data, rather than the
                // wrapper itself, is stored.
                if (value == null)
                {
                    setValue("properties", null);
                }
                else
                {
                    setValue("properties", value.Data);
                }
            }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ProgressCollection Progress
        {
            // Reads through properties, so it returns null both when there is no properties entry
            // and when properties has no progress.
            get { return properties != null ? properties.progress : null; }
            set
            {
                // Creates a properties bag on demand. The second read of properties then returns
                // that cached instance, so progress is set on the same object.
                if (properties == null)
                {
                    properties = new PropertyCollection();
                }
                properties.progress = value;
            }
        }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var dict = base.ToDictionary(skipNulls);

            var props = properties;
            // Nested properties are flattened through their own ToDictionary, so the output holds
            // a dictionary, not a PropertyCollection. Null properties are passed as null.
            AddValueToDictionary("properties", props != null ? props.ToDictionary(skipNulls) : null, skipNulls, ref dict);

            return dict;
        }

        [Serializable]
        public class PropertyCollection : DictionaryBasedEntity
        {
            private ProgressCollection progressInstance;

            public ProgressCollection progress
            {
                get
                {
                    if (progressInstance == null)
                    {
                        var progress = getAsDict("progress");
                        // A missing progress entry returns null without caching, while an empty
                        // one yields a cached empty collection.
                        if (progress == null)
                        {
                            return null;
                        }

                        progressInstance = new ProgressCollection();

                        foreach (var progressElement in progress)
                        {
                            try
                            {
                                // Convert.ToUInt32 maps null to 0 and, for example, a boxed long 7
                                // to 7. Values that throw InvalidCastException are logged and
                                // skipped, so the result may hold fewer keys than the source.
                                var elem = Convert.ToUInt32(progressElement.Value);
                                progressInstance[progressElement.Key] = elem;
                            }
                            catch (InvalidCastException)
                            {
                                Log.Debug($"Could not convert object {progressElement.Value.ToString()} to uint.");
                            }
                        }
                    }

                    return progressInstance;
                }
                set
                {
                    progressInstance = value;
                    setValue("progress", value);
                }
            }

            public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
            {
                var dict = base.ToDictionary(skipNulls);

                // Goes through the progress getter, so serializing also builds and caches the
                // converted collection.
                AddValueToDictionary("progress", progress, skipNulls, ref dict);

                return dict;
            }
        }

        /// <summary>
        /// Plain string-to-uint map used as the typed form of progress.
        /// </summary>
        public class ProgressCollection : Dictionary<string, uint> { }
    }

    public class BuyTransaction : RelationElement
    {
        /// <summary>
        /// Cached TransactionDetails built from the raw properties on first read.
        /// </summary>
        private TransactionDetails transactionDetailsInstance;

        public BuyTransaction() : base() { }

        public TransactionDetails properties
        {
            get
            {
                if (transactionDetailsInstance == null)
                {
                    var props = getAsDict("properties");
                    // Follows the same lazy pattern as AchievementProgress: a missing entry
                    // returns null and is looked up again next time.
                    if (props == null)
                    {
                        return null;
                    }

                    transactionDetailsInstance = new TransactionDetails();
                    transactionDetailsInstance.Data = props;

                }
                return transactionDetailsInstance;
            }
            set
            {
                transactionDetailsInstance = value;
                if (value == null)
                {
                    setValue("properties", null);
                }
                else
                {
                    setValue("properties", value.Data);
                }
            }
        }

        public override string TypeInFilter { get { return "Transaction.Buy"; } }

        public override Dictionary<string, object> ToDictionary(bool skipNulls)
        {
            var dict = base.ToDictionary(skipNulls);

            // Passes the TransactionDetails object from the getter, not a flattened dictionary as
            // AchievementProgress does.
            AddValueToDictionary("properties", properties, skipNulls, ref dict);

            return dict;
        }

        public class TransactionDetails : DictionaryBasedEntity
        {
            public TransactionDetails() : base() { }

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

            public string status
            {
                get
                {
                    return getValueOrDefault<string>("status");
                }
                set
                {
                    setValue("status", value);
                }
            }

            public string purchasable_label
            {
                get
                {
                    return getValueOrDefault<string>("purchasable_label");
                }
                set
                {
                    setValue("purchasable_label", value);
                }
            }

            public string resource_type
            {
                get
                {
                    return getValueOrDefault<string>("resource_type");
                }
                set
                {
                    setValue("resource_type", value);
                }
            }

            public int quantity
            {
                get
                {
                    return getValueOrDefault<int>("quantity");
                }
                set
                {
                    setValue("quantity", value);
                }
            }

            public string promotion_package_label
            {
                get
                {
                    return getValueOrDefault<string>("promotion_package_label");
                }
                set
                {
                    setValue("promotion_package_label", value);
                }
            }

            public Dictionary<string, int> requested_price
            {
                get
                {
                    // Read as a whole Dictionary<string, int> through getValueOrDefault, with no
                    // per-entry conversion or caching of its own.
                    return getValueOrDefault<Dictionary<string, int>>("requested_price");
                }
                set
                {
                    setValue("requested_price", value);
                }
            }
        }
    }

    /// <summary>
    /// Generic relation entity, used when relation type is unknown
    /// </summary>
    public class GenericRelationElement : RelationElement
    {
        public GenericRelationElement() : base() { }

        public Dictionary<string, object> properties
        {
            get
            {
                // Reads the raw dictionary afresh on every get. Nothing is cached, so there is no
                // typed wrapper to keep in sync.
                var props = getAsDict("properties");

                return props;
            }
            set
            {
                setValue("properties", value);
            }
        }

        /// <summary>
        /// Returns whatever relation_type holds, so the filter type follows the stored data and
        /// changes if relation_type is set.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public override string TypeInFilter { get { return relation_type; } }

        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var dict = base.ToDictionary(skipNulls);

            AddValueToDictionary("properties", properties, skipNulls, ref dict);

            return dict;
        }
    }
}
