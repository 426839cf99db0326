using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Generic
{
    /// <summary>
    /// A link to an item of a catalog by its id, resolved when it is read: catalogs are made before they are filled,
    /// and items link to items of catalogs filled after theirs. A resolved item is kept.
    /// </summary>
    public class BackendLazyLink<T> where T : class
    {
        /// <summary>
        /// A link to nothing.
        /// </summary>
        public static readonly BackendLazyLink<T> empty = new BackendLazyLink<T>(null, null);

        private readonly IDictionary<string, T> catalog;
        private readonly T defaultValue;
        private T value;

        public BackendLazyLink(string id, IDictionary<string, T> catalog, T defaultValue = null)
        {
            this.Id = id;
            this.catalog = catalog;
            this.defaultValue = defaultValue;
        }

        /// <summary>
        /// Id of the linked item.
        /// </summary>
        public string Id { get; private set; }

        /// <summary>
        /// The linked item; the default value while the catalog does not hold it.
        /// </summary>
        public T Value
        {
            get
            {
                if (this.value == null && this.catalog != null && !string.IsNullOrEmpty(this.Id))
                {
                    T found;
                    this.value = this.catalog.TryGetValue(this.Id, out found) ? found : null;
                }
                return this.value ?? this.defaultValue;
            }
        }

        public override string ToString()
        {
            return string.Format("{{{0}}}", this.Id);
        }
    }
}
