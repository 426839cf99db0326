/*
 * A string-to-uint dictionary of item prices, with a static converter that builds one from a
 * loosely typed dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace Belvinia.Entities
{
    /// <summary>
    /// Represent application item prices. Uses Dictionary inside
    /// </summary>
    [Serializable]
    public class Price : Dictionary<string, uint>
    {
        public Price() : base()
        {
        }

        public Price(IDictionary<string, uint> dict) : base(dict)
        {
        }

        /// <summary>
        /// Dictionary implements ISerializable, so this Serializable subclass needs this
        /// constructor for runtime deserialization to rebuild it.
        /// </summary>
        public Price(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public static Price ConvertToPrice(object obj)
        {
            // The result stays null until the first value converts. A non-dictionary input, an
            // empty dictionary, or one where every value fails therefore yields null, not an empty
            // Price.
            Price price = null;
            var dict = obj as Dictionary<string, object>;
            if (dict != null)
            {
                foreach (var kv in dict)
                {
                    try
                    {
                        var converted = Convert.ToUInt32(kv.Value);
                        if (price == null)
                            price = new Price();
                        price[kv.Key] = converted;
                    }
                    catch (InvalidCastException)
                    {
                        Log.Debug($"Price element under key {kv.Key} has invalid value: {kv.Value}.");
                    }
                }
            }

            return price;
        }
    }
}
