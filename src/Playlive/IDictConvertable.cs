using System.Collections.Generic;

namespace Selrolor.Playlive
{
    /// <summary>
    /// An object that can be written as a plain dictionary (string keys; values of strings, numbers, booleans, lists and dictionaries),
    /// the form in which the protocol serializer sends and stores it.
    /// </summary>
    public interface IDictConvertable
    {
        /// <summary>
        /// Returns the object as a plain dictionary.
        /// </summary>
        IDictionary<string, object> ToDictionary();
    }
}
