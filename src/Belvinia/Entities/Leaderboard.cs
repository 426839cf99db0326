using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
    /// <summary>
    /// Describes partial leaderboard object with only common properties included.
    /// </summary>
    [Serializable]
    public class Leaderboard : DictionaryBasedEntity
    {
        /// <summary>
        /// Lazily built caches for rewards and friends_rewards. Null means not yet read or not
        /// present in properties.
        /// </summary>
        private List<RewardConfiguration> r;
        private List<RewardConfiguration> fr;

        /// <summary>
        /// Leaderboard unique id. Arbitrary based on application level.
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
        /// Application unique id.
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
        /// Identifier which assign all the leaderboards of the same group.
        /// </summary>
        public string name
        {
            get
            {
                return getValueOrDefault<string>("name");
            }
            set
            {
                setValue("name", value);
            }
        }

        /// <summary>
        /// If present leaderboards with the same type should follow the same scoring configuration.
        /// 
        /// Global - global ranking based on application's leaderboards
        /// Friends - ranking based on device user's friends, a friend leaderboard does not correspond to global leaderboard, but only contains information about top score of device user's friends, development of global leaderboard is unrelated to development of friend leaderboard except for device user
        /// Level - ranking based on current level
        /// oneTime - one time ranking with allowing only one score per user
        /// </summary>
        public string type
        {
            get
            {
                return getValueOrDefault<string>("type");
            }
            set
            {
                setValue("type", value);
            }
        }

        /// <summary>
        /// Both worst and best score result will set this flag true, falsed otherwise.
        /// </summary>
        public bool? is_worse_score_accepted
        {
            get
            {
                return getValueOrDefault<bool?>("is_worse_score_accepted");
            }
            set
            {
                setValue("is_worse_score_accepted", value);
            }
        }

        /// <summary>
        /// If true then ranking is in an ascending order in other case descending, no matter if worse score or best score is taken as final result.
        /// </summary>
        public bool? is_order_ascending
        {
            get
            {
                return getValueOrDefault<bool?>("is_order_ascending");
            }
            set
            {
                setValue("is_order_ascending", value);
            }
        }


        /// <summary>
        /// Leaderboard creation time.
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

        /// <summary>
        /// Leaderboard last update time.
        /// </summary>
        public DateTime? updated
        {
            get
            {
                return getValueOrDefault<DateTime?>("updated");
            }
            set
            {
                setValue("updated", value);
            }
        }

        /// <summary>
        /// Expire date of leaderboard, if nil then it is considered a forever leaderboard (expires in year of 9999)
        /// </summary>
        public DateTime? expires
        {
            get
            {
                return getValueOrDefault<DateTime?>("expires");
            }
            set
            {
                setValue("expires", value);
            }
        }

        /// <summary>
        /// A hash of scoring configuration.
        /// </summary>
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
        /// Derived from the "rewards" list inside properties, so it is kept out of JSON and
        /// ToDictionary to avoid sending the same data twice.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<RewardConfiguration> rewards
        {
            get
            {
                // A null result is not remembered, so the lookup repeats on every read until the
                // list is present. A non-null list is kept even if properties changes afterwards.
                if (r == null)
                {
                    r = getRewardsConfiguration("rewards");
                }

                return r;
            }
        }

        /// <summary>
        /// Same derivation as rewards, from the "friends_rewards" list in properties.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<RewardConfiguration> friends_rewards
        {
            get
            {
                if (fr == null)
                {
                    fr = getRewardsConfiguration("friends_rewards");
                }

                return fr;
            }
        }

        /// <summary>
        /// Returns null when properties is absent, when the field is missing, or when its value is
        /// not exactly a List&lt;object&gt;. Another list or array type also yields null rather
        /// than an exception.
        /// </summary>
        private List<RewardConfiguration> getRewardsConfiguration(string fieldName)
        {
            // Read once into a local because the properties getter goes back to the raw data on
            // every access.
            var _properties = properties;
            if (_properties != null)
            {
                object obj = null;
                bool okProp = _properties.TryGetValue(fieldName, out obj);
                bool isList = obj is List<object>;
                if (okProp && isList)
                {
                    return convertListElements<RewardConfiguration>(obj as List<object>);
                }
                return null;
            }

            return null;
        }

        /// <summary>
        /// rewards and friends_rewards are not listed because they already travel inside
        /// properties.
        /// </summary>
        public override Dictionary<string, object> ToDictionary(bool skipNulls = false)
        {
            var dict = new Dictionary<string, object>();

            AddValueToDictionary("id", id, skipNulls, ref dict);
            AddValueToDictionary("application_id", application_id, skipNulls, ref dict);
            AddValueToDictionary("name", name, skipNulls, ref dict);
            AddValueToDictionary("type", type, skipNulls, ref dict);
            AddValueToDictionary("is_worse_score_accepted", is_worse_score_accepted, skipNulls, ref dict);
            AddValueToDictionary("is_order_ascending", is_order_ascending, skipNulls, ref dict);
            AddValueToDictionary("created", created, skipNulls, ref dict);
            AddValueToDictionary("updated", updated, skipNulls, ref dict);
            AddValueToDictionary("expires", expires, skipNulls, ref dict);
            AddValueToDictionary("properties", properties, skipNulls, ref dict);

            return dict;
        }

        /// <summary>
        /// One reward tier: a rank range and the items granted for it.
        /// </summary>
        public class RewardConfiguration : DictionaryBasedEntity
        {
            private Dictionary<string, uint> itemsInstance;

            public uint rank_range_start
            {
                get
                {
                    return getValueOrDefault<uint>("rank_range_start");
                }
                set
                {
                    setValue("rank_range_start", value);
                }
            }

            public uint rank_range_end
            {
                get
                {
                    return getValueOrDefault<uint>("rank_range_end");
                }
                set
                {
                    setValue("rank_range_end", value);
                }
            }

            public Dictionary<string, uint> items
            {
                get
                {
                    // The converted Price replaces the raw "items" entry through the setter, so
                    // later reads and serialization see the typed form. ConvertToPrice returns
                    // null when no entry converts, and in that case the conversion is retried on
                    // the next read.
                    if (itemsInstance == null)
                    {
                        var items = getAsDict("items");
                        if (items != null)
                        {
                            this.items = Price.ConvertToPrice(items);
                        }
                    }

                    return itemsInstance;
                }
                set
                {
                    itemsInstance = value;
                    setValue("items", value);
                }
            }
        }
    }
}
