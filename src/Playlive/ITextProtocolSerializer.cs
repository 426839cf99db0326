using System.Collections.Generic;

namespace Selrolor.Playlive
{
    // Read values are plain: Dictionary<string, object>, List<object>, string, long, double, bool or null; dates stay strings.
    public interface ITextProtocolSerializer
    {
        string Serialize(object value);

        object Deserialize(string text);

        // The elements of a list, a single value, or several values one after the other.
        IList<object> DeserializeMany(string text);
    }
}
