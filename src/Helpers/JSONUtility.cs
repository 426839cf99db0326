/*
 * Thin wrappers over Registry.ProtocolSerializer. DeserializeSingle casts the result to a
 * string-keyed dictionary, so JSON that deserializes to anything else throws InvalidCastException.
 */
using System.Collections.Generic;
using Selrolor.Playlive.Services;

namespace Helpers
{
    public static class JSONUtility
    {
        public static IDictionary<string, object> DeserializeSingle(string json)
        {
            return (IDictionary<string, object>)Registry.ProtocolSerializer.Deserialize(json);
        }

        public static IEnumerable<object> DeserializeMany(string json)
        {
            return Registry.ProtocolSerializer.DeserializeMany(json);
        }
    }
}
