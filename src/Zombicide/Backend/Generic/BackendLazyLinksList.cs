/*
 * Resolves a list of ids against a catalog, with one lazy link for each id. Values rebuilds the
 * list on each read until every link gives a value that is neither null nor the default. Only then
 * is the list cached and returned as it is from that point on. Before that, an unresolved slot
 * holds whatever its link returns.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Generic
{
    public class BackendLazyLinksList<T> where T : class
    {
        private readonly BackendLazyLink<T>[] links;
        private IList<T> values;
        private readonly T defaultValue;

        public BackendLazyLinksList(IList<string> ids, IDictionary<string, T> catalog, T defaultValue = null)
        {
            this.defaultValue = defaultValue;
            // A null ids list gives no links, so the first read of Values returns an empty list,
            // which counts as complete and is cached.
            this.links = new BackendLazyLink<T>[ids != null ? ids.Count : 0];
            for (int i = 0; i < this.links.Length; i++)
            {
                this.links[i] = new BackendLazyLink<T>(ids[i], catalog, defaultValue);
            }
        }

        public IList<T> Values
        {
            get
            {
                if (this.values != null)
                {
                    return this.values;
                }

                var result = new List<T>(this.links.Length);
                bool isComplete = true;
                foreach (BackendLazyLink<T> link in this.links)
                {
                    T value = link.Value;
                    // The class constraint makes != a reference comparison, so only the default
                    // instance itself counts as missing.
                    isComplete = isComplete && value != null && value != this.defaultValue;
                    result.Add(value);
                }
                if (isComplete)
                {
                    this.values = result;
                }
                return result;
            }
        }
    }
}
