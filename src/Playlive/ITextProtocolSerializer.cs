using System.Collections.Generic;

namespace Selrolor.Playlive
{
    /// <summary>
    /// Writes and reads the platform's text protocol. Read values are plain: dictionaries (Dictionary&lt;string, object&gt;),
    /// lists (List&lt;object&gt;), strings, integers (long), reals (double), booleans and null; dates stay strings.
    /// </summary>
    public interface ITextProtocolSerializer
    {
        /// <summary>
        /// Writes a value (plain values, dictionaries, lists and <see cref="IDictConvertable"/> objects).
        /// </summary>
        string Serialize(object value);

        /// <summary>
        /// Reads one value.
        /// </summary>
        object Deserialize(string text);

        /// <summary>
        /// Reads a sequence of values: the elements of a list, a single value, or several values one after the other.
        /// </summary>
        IList<object> DeserializeMany(string text);
    }
}
