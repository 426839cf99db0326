/*
 * Defines two entity types for periodic rewards. PeriodicReward extends Transaction with a
 * properties bag whose reward map turns raw values into uint counts on first read and caches them.
 * PeriodicRewardResetInfo exposes read-only reset and current times; each is read once from the
 * data and then kept in a private field.
 */
using System.Collections.Generic;
using System;

namespace Belvinia.Entities
{
    public class PeriodicReward : Transaction
    {
        private Properties propertiesInstance;

        public Properties properties
        {
            get
            {
                if (propertiesInstance == null)
                {
                    var props = getAsDict("properties");
                    // With no properties entry the getter returns null uncached, so the lookup
                    // repeats on the next read.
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
                setValue("properties", value);
            }
        }

        public class Properties : DictionaryBasedEntity
        {
            private Dictionary<string, uint> rewardInstance;

            public Dictionary<string, uint> reward
            {
                get
                {
                    if (rewardInstance == null)
                    {
                        var collection = getAsDict("reward");
                        if (collection == null)
                        {
                            return null;
                        }

                        rewardInstance = new Dictionary<string, uint>();

                        foreach (var collectionElement in collection)
                        {
                            try
                            {
                                // Convert.ToUInt32 turns a null value into 0 and, for example, a
                                // boxed long 25 into 25. A value that throws InvalidCastException
                                // is logged and its key is left out of the map.
                                rewardInstance[collectionElement.Key] = Convert.ToUInt32(collectionElement.Value);
                            }
                            catch (InvalidCastException ex)
                            {
                                Log.Debug(ex.Message);
                            }
                        }
                    }

                    return rewardInstance;
                }
                set
                {
                    rewardInstance = value;
                    setValue("reward", value);
                }
            }
        }
    }

    public class PeriodicRewardResetInfo : DictionaryBasedEntity
    {
        private DateTime resetTime;
        private DateTime currentTime;

        public DateTime reset_time
        {
            get
            {

                // default(DateTime) marks the not-yet-loaded state, so a stored value equal to
                // DateTime.MinValue is re-read on every get. Once any other value is cached, later
                // changes to the data are not seen.
                if (default(DateTime) == resetTime)
                {
                    resetTime = getValueOrDefault<DateTime>("reset_time");
                }

                return resetTime;
            }
        }

        public DateTime current_time
        {
            get
            {

                if (default(DateTime) == currentTime)
                {
                    currentTime = getValueOrDefault<DateTime>("current_time");
                }

                return currentTime;
            }
        }
    }
}
