/*
 * Converts between JSON text and plain .NET values with Json.NET. One settings object and one
 * serializer are built lazily and shared. ToObject reads text into a token tree, and _toPlain
 * turns that tree into nested plain values. ConvertValue turns plain values into a requested type:
 * it wraps dictionaries directly in DictionaryBasedEntity subclasses and sends anything else
 * through the serializer. EntityConverter, registered in the settings, hooks entities into both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Belvinia.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belvinia
{
    // Reads into Dictionary<string, object>, List<object> (double[] for a non-empty array of numbers only), long, double,
    // string, bool or null; dates stay strings. Entities are written from ToDictionary without unset fields.
    public static class JSONConverter
    {
        #region fields

        /// <summary>
        /// Both are set only by Init, with _settings assigned last, so a non-null _settings means
        /// the serializer exists too.
        /// </summary>
        private static JsonSerializerSettings _settings;
        private static JsonSerializer _serializer;

        #endregion

        #region methods

        // Called by Controller; the first use does it too.
        public static void Init()
        {
            if (_settings != null)
            {
                return;
            }
            var settings = new JsonSerializerSettings
            {
                DateParseHandling = DateParseHandling.None,
                DateTimeZoneHandling = DateTimeZoneHandling.RoundtripKind,
                Converters = new List<JsonConverter> { new EntityConverter() }
            };
            _serializer = JsonSerializer.Create(settings);
            _settings = settings;
        }

        public static string ToJSON(object value)
        {
            Init();
            return JsonConvert.SerializeObject(value, _settings);
        }

        public static object ToObject(string json)
        {
            Init();
            // The reader disables date parsing itself because JToken.ReadFrom follows the reader's
            // settings. Empty text makes ReadFrom throw, and only the first JSON value is read.
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                return _toPlain(JToken.ReadFrom(reader));
            }
        }

        public static object ConvertValue(object value, Type type)
        {
            Init();
            // A null value, or one already of the target type, is returned unchanged.
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            var dict = value as Dictionary<string, object>;
            // Dictionaries bound for entity types skip serialization: a new instance from the
            // parameterless constructor gets the dictionary as Data.
            if (dict != null && typeof(DictionaryBasedEntity).IsAssignableFrom(type))
            {
                var entity = (DictionaryBasedEntity)Activator.CreateInstance(type);
                entity.Data = dict;
                return entity;
            }
            // Other conversions go through a token with the shared serializer, e.g. a long 5
            // requested as int becomes 5, and nested entities go through EntityConverter.
            return JToken.FromObject(value, _serializer).ToObject(type, _serializer);
        }

        private static object _toPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (var property in (JObject)token)
                    {
                        dict[property.Key] = _toPlain(property.Value);
                    }
                    return dict;
                case JTokenType.Array:
                    var array = (JArray)token;
                    // This starts true only for a non-empty array and is cleared by any
                    // non-numeric element. For example, [1, 2.5] becomes double[] {1.0, 2.5},
                    // while [] and [1, "a"] stay List<object>.
                    bool allNumbers = array.Count > 0;
                    var list = new List<object>();
                    foreach (var element in array)
                    {
                        allNumbers &= element.Type == JTokenType.Integer || element.Type == JTokenType.Float;
                        list.Add(_toPlain(element));
                    }
                    return allNumbers ? (object)list.ConvertAll(Convert.ToDouble).ToArray() : list;
                case JTokenType.Integer:
                    var integer = ((JValue)token).Value;
                    // Json.NET holds an integer as a long when it fits and as a BigInteger
                    // otherwise; a BigInteger becomes a double and can lose precision.
                    return integer is long ? integer : token.ToObject<double>();
                case JTokenType.Float:
                    return Convert.ToDouble(((JValue)token).Value);
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }

        #endregion

        #region nested types

        /// <summary>
        /// Makes Json.NET write any DictionaryBasedEntity as its ToDictionary(true) output, and
        /// read one back through _toPlain and ConvertValue instead of property-based serialization.
        /// </summary>
        private class EntityConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return typeof(DictionaryBasedEntity).IsAssignableFrom(objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                serializer.Serialize(writer, ((DictionaryBasedEntity)value).ToDictionary(true));
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var plain = _toPlain(JToken.ReadFrom(reader));
                // A JSON null gives null rather than an empty entity.
                return plain == null ? null : ConvertValue(plain, objectType);
            }
        }

        #endregion
    }
}
