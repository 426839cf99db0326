/*
 * Converts between JSON text and plain .NET values using Newtonsoft.Json. Reading goes through
 * ReadValues, which reads any number of top-level JSON values from one string and turns each one
 * into dictionaries, lists and primitives with ToPlain. Deserialize accepts at most one such
 * value, while DeserializeMany flattens top-level arrays into one list. Writing uses JsonConvert
 * with settings that write IDictConvertable objects as their dictionary, and dates in ISO format
 * as UTC.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Selrolor.Playlive
{
    public class JsonTextProtocolSerializer : ITextProtocolSerializer
    {
        #region Fields

        /// <summary>
        /// Only Serialize uses these settings; reading configures its own reader in ReadValues.
        /// </summary>
        private readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            Converters = { new DictConvertableConverter() },
            DateFormatHandling = DateFormatHandling.IsoDateFormat,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc
        };

        #endregion

        #region ITextProtocolSerializer

        public string Serialize(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.None, this.settings);
        }

        public object Deserialize(string text)
        {
            IList<object> values = ReadValues(text);
            // Null or empty text gives null. Two concatenated values are rejected: for example, "1
            // 2" throws with "found 2".
            if (values.Count > 1)
            {
                throw new FormatException(string.Format("Expected one JSON value, found {0}.", values.Count));
            }
            return values.Count == 0 ? null : values[0];
        }

        /// <summary>
        /// Each top-level array adds its elements and any other value adds itself, so "[1,2] 3"
        /// gives 1, 2, 3. An array nested inside a top-level array stays one List element.
        /// </summary>
        public IList<object> DeserializeMany(string text)
        {
            var result = new List<object>();
            foreach (object value in ReadValues(text))
            {
                var list = value as List<object>;
                if (list != null)
                {
                    result.AddRange(list);
                }
                else
                {
                    result.Add(value);
                }
            }
            return result;
        }

        #endregion

        #region Reading

        private static IList<object> ReadValues(string text)
        {
            var result = new List<object>();
            // With no text the list is empty, so Deserialize returns null and DeserializeMany
            // returns an empty list.
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }

            using (var reader = new JsonTextReader(new StringReader(text)))
            {
                // DateParseHandling.None keeps date-looking strings as strings, as the interface
                // promises. FloatParseHandling.Double makes non-integer numbers come back as
                // double.
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                // Without SupportMultipleContent the reader would fail after the first top-level
                // value instead of going on to the next.
                reader.SupportMultipleContent = true;
                while (reader.Read())
                {
                    // Top-level comments are skipped so they never become values.
                    if (reader.TokenType == JsonToken.Comment)
                    {
                        continue;
                    }
                    // JToken.ReadFrom consumes the whole value starting at the current token, so
                    // the next Read moves to the following top-level value.
                    result.Add(ToPlain(JToken.ReadFrom(reader)));
                }
            }
            return result;
        }

        /// <summary>
        /// Converts recursively: objects become Dictionary&lt;string, object&gt; and arrays become
        /// List&lt;object&gt;. Other tokens return JValue.Value, whose type the reader settings in
        /// ReadValues decide.
        /// </summary>
        private static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var dictionary = new Dictionary<string, object>();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        dictionary[property.Name] = ToPlain(property.Value);
                    }
                    return dictionary;

                case JTokenType.Array:
                    var list = new List<object>();
                    foreach (JToken item in (JArray)token)
                    {
                        // Comments inside arrays are dropped so they do not appear as list
                        // elements.
                        if (item.Type != JTokenType.Comment)
                        {
                            list.Add(ToPlain(item));
                        }
                    }
                    return list;

                // JSON null and undefined both become C# null.
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;

                default:
                    return ((JValue)token).Value;
            }
        }

        #endregion

        #region Writing

        /// <summary>
        /// Write-only converter: an IDictConvertable is replaced by the dictionary it returns, and
        /// the serializer then writes that dictionary with the same settings.
        /// </summary>
        private sealed class DictConvertableConverter : JsonConverter
        {
            /// <summary>
            /// With CanRead false, Json.NET does not use this converter when reading, so ReadJson
            /// is not reached through it.
            /// </summary>
            public override bool CanRead
            {
                get { return false; }
            }

            public override bool CanConvert(Type objectType)
            {
                return typeof(IDictConvertable).IsAssignableFrom(objectType);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                serializer.Serialize(writer, ((IDictConvertable)value).ToDictionary());
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }

        #endregion
    }
}
