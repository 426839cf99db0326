using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend
{
    /// <summary>
    /// Fast keys and values collections (for enum, when u not need edit list)
    /// </summary>
    public class BackendSortedList<TKey, TValue> : SortedList<TKey, TValue>
    {
        public readonly IList<TKey> CachedKeys;
        public readonly IList<TValue> CachedValues;

        public BackendSortedList()
        {
            // SortedList Keys and Values are live views, so these cached references follow later
            // adds and removes.
            CachedKeys = base.Keys;
            CachedValues = base.Values;
        }
    }
}
