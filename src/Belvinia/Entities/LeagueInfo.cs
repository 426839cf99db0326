/*
 * Describes a league: its rating bounds, name and application id as plain key-value fields, plus a
 * properties bag holding a list of rewards. Both properties and the nested rewards list are
 * converted from the raw data on first read and cached in private fields. Their setters replace
 * the cache and write the new value under the matching key.
 */
using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class LeagueInfo : DictionaryBasedEntity
    {
        /// <summary>
        /// Cached wrapper for properties. It is null until a read finds a properties entry or the
        /// setter runs.
        /// </summary>
        private Properties propertiesInstance;

        public int max_rating
        {
            get
            {
                return getValueOrDefault<int>("max_rating");
            }
            set
            {
                setValue("max_rating", value);
            }
        }

        public int min_rating
        {
            get
            {
                return getValueOrDefault<int>("min_rating");
            }
            set
            {
                setValue("min_rating", value);
            }
        }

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

        public Properties properties
        {
            get
            {
                if (propertiesInstance == null)
                {
                    var props = getAsDict("properties");
                    // A missing entry returns null and leaves the cache empty, so the lookup
                    // repeats on each read.
                    if (props == null)
                    {
                        return null;
                    }

                    propertiesInstance = new Properties();
                    propertiesInstance.Data = props;

                }
                return propertiesInstance;
            }
            set
            {
                propertiesInstance = value;
                // The Properties object itself is stored under properties. Setting null empties
                // the cache, so the next read goes back to getAsDict.
                setValue("properties", value);
            }
        }

        public class Properties : DictionaryBasedEntity
        {
            private List<RewardInfo> rewardsInstance;

            public List<RewardInfo> rewards
            {
                get
                {
                    if (rewardsInstance == null)
                    {
                        // The data key is reward, singular. A null result is not cached, so
                        // conversion is retried on the next read.
                        rewardsInstance = convertToList<RewardInfo>("reward");
                    }

                    return rewardsInstance;
                }
                set
                {
                    rewardsInstance = value;
                    setValue("reward", value);
                }
            }
            public override Dictionary<string, object> ToDictionary(bool skipNulls)
            {
                var dict = base.ToDictionary(skipNulls);

                // Goes through the rewards getter, so serializing converts and caches the list if
                // it was not read before.
                AddValueToDictionary("reward", rewards, skipNulls, ref dict);

                return dict;
            }
        }
    }
}
