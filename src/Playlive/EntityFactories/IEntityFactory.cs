using System.Collections.Generic;

namespace Selrolor.Playlive.EntityFactories
{
    /// <summary>
    /// Makes entities of one class from their protocol form.
    /// </summary>
    public interface IEntityFactory<T>
    {
        /// <summary>
        /// Makes the entity described by the dictionary; throws <see cref="System.FormatException"/> when it is malformed.
        /// </summary>
        T FromDictionary(IDictionary<string, object> dictionary);
    }
}
