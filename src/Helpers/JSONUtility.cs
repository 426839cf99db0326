using System.Collections.Generic;
using Selrolor.Playlive.Services;

namespace Helpers
{
    /// <summary>
    /// Reads JSON texts into plain values (dictionaries, lists, numbers, strings) with the project's protocol serializer
    /// </summary>
    public static class JSONUtility
    {
        /// <summary>
        /// One JSON object
        /// </summary>
        public static IDictionary<string, object> DeserializeSingle(string json)
        {
            return (IDictionary<string, object>)Registry.ProtocolSerializer.Deserialize(json);
        }

        /// <summary>
        /// The values of a JSON array (or of values one after another)
        /// </summary>
        public static IEnumerable<object> DeserializeMany(string json)
        {
            return Registry.ProtocolSerializer.DeserializeMany(json);
        }
    }
}
