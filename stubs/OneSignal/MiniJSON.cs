// Stand-in for MiniJSON (the small JSON reader/writer shipped inside SDKs: MiniJSON.Json and OneSignal's copy
// OneSignalPush.MiniJSON.Json): it hands on to Newtonsoft.Json and gives MiniJSON's plain shapes
// (objects as Dictionary<string, object>, arrays as List<object>, whole numbers as long, others as double).
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        // null when the text is not JSON
        public static object Deserialize(string json) { return PlainJson.Parse(json); }

        public static string Serialize(object obj) { return JsonConvert.SerializeObject(obj); }
    }

    internal static class PlainJson
    {
        internal static object Parse(string json)
        {
            if (json == null) return null;
            // MiniJSON keeps dates as the strings they are written as
            try { var token = JsonConvert.DeserializeObject<JToken>(json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }); return token != null ? ToPlain(token) : null; }
            catch (JsonException) { return null; }
        }

        internal static object ToPlain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var dict = new Dictionary<string, object>();
                    foreach (var p in (JObject)token) dict[p.Key] = ToPlain(p.Value);
                    return dict;
                case JTokenType.Array:
                    var list = new List<object>();
                    foreach (var item in (JArray)token) list.Add(ToPlain(item));
                    return list;
                case JTokenType.Integer: return token.Value<long>();
                case JTokenType.Float: return token.Value<double>();
                case JTokenType.Boolean: return token.Value<bool>();
                case JTokenType.Null:
                case JTokenType.Undefined: return null;
                default: return token.ToString();
            }
        }
    }
}

namespace OneSignalPush.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json) { return global::MiniJSON.Json.Deserialize(json); }

        public static string Serialize(object obj) { return global::MiniJSON.Json.Serialize(obj); }
    }
}
