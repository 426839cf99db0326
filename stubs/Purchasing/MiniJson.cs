// Stand-in for the MiniJSON helpers of Unity IAP (UnityEngine.Purchasing.MiniJson and the toJson extension of
// UnityEngine.Purchasing.MiniJSON): they hand on to the MiniJSON stand-in over Newtonsoft.Json.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class MiniJson
    {
        // null when not JSON
        public static object JsonDecode(string json) { return global::MiniJSON.Json.Deserialize(json); }
    }
}

namespace UnityEngine.Purchasing.MiniJSON
{
    public static class MiniJsonExtensions
    {
        public static string toJson(this Dictionary<string, string> obj) { return global::MiniJSON.Json.Serialize(obj); }
    }
}
