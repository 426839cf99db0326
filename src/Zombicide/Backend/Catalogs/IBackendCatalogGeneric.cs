/*
 * String-keyed catalog contract that joins generic and non-generic dictionary access with
 * list-typed keys and values, a key comparer, and index lookups by key or by value.
 */
namespace Selrolor.Zombicide.Backend.Catalogs
{
    public interface IBackendCatalogGeneric<TItem> : IBackendCatalog, System.Collections.Generic.IDictionary<string, TItem>, System.Collections.IDictionary
    {
        System.Collections.Generic.IComparer<string> Comparer { get; }
        int Count { get; }
        System.Collections.Generic.IList<string> Keys { get; }
        System.Collections.Generic.IList<TItem> Values { get; }

        bool ContainsValue(TItem value);
        int IndexOfKey(string key);
        int IndexOfValue(TItem value);
    }
}
