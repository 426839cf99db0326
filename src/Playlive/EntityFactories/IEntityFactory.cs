using System.Collections.Generic;

namespace Selrolor.Playlive.EntityFactories
{
    public interface IEntityFactory<T>
    {
        // Throws FormatException when the dictionary is malformed.
        T FromDictionary(IDictionary<string, object> dictionary);
    }
}
