using System;
using System.Collections.Generic;
using System.IO;
using Belvinia.Entities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Belvinia
{
    /// <summary>
    /// JSON reading and writing of the SDK, on Newtonsoft.Json.
    /// Read JSON becomes plain objects: Dictionary&lt;string, object&gt; for objects, List&lt;object&gt; for arrays (double[] for
    /// a non-empty array of numbers only), long, double, string, bool or null; dates stay strings.
    /// Entities (<see cref="DictionaryBasedEntity"/>) are written from their ToDictionary, leaving unset fields out.
    /// </summary>
    public static class JSONConverter
    {
        #region fields

        private static JsonSerializerSettings _settings;
        private static JsonSerializer _serializer;

        #endregion

        #region methods

        /// <summary>
        /// Sets the serializer up. Called by <see cref="Controller"/>; the first use does it too.
        /// </summary>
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

        /// <summary>
        /// Reads JSON text into plain objects (see the class summary).
        /// </summary>
        public static object ToObject(string json)
        {
            Init();
            using (var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
            {
                return _toPlain(JToken.ReadFrom(reader));
            }
        }

        /// <summary>
        /// Converts a value read from JSON (or set by code) into the given type: numbers between number types, strings into
        /// dates, lists and dictionaries into typed collections, dictionaries into entities.
        /// </summary>
        public static object ConvertValue(object value, Type type)
        {
            Init();
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            var dict = value as Dictionary<string, object>;
            if (dict != null && typeof(DictionaryBasedEntity).IsAssignableFrom(type))
            {
                var entity = (DictionaryBasedEntity)Activator.CreateInstance(type);
                entity.Data = dict;
                return entity;
            }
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
        /// Writes an entity as its dictionary (unset fields left out) and reads one from a JSON object.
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
                return plain == null ? null : ConvertValue(plain, objectType);
            }
        }

        #endregion
    }
}
