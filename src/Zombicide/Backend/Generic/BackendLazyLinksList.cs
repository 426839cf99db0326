using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Generic
{
    /// <summary>
    /// Links to items of a catalog by their ids, resolved when they are read (see <see cref="BackendLazyLink{T}"/>).
    /// <see cref="Values"/> keeps the order of the ids: an item the catalog does not hold is the default value.
    /// </summary>
    public class BackendLazyLinksList<T> where T : class
    {
        private readonly BackendLazyLink<T>[] links;
        private IList<T> values;

        public BackendLazyLinksList(IList<string> ids, IDictionary<string, T> catalog, T defaultValue = null)
        {
            this.links = new BackendLazyLink<T>[ids != null ? ids.Count : 0];
            for (int i = 0; i < this.links.Length; i++)
            {
                this.links[i] = new BackendLazyLink<T>(ids[i], catalog, defaultValue);
            }
        }

        /// <summary>
        /// The linked items in the order of their ids; kept once all of them are found.
        /// </summary>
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
                    isComplete = isComplete && value != null;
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
