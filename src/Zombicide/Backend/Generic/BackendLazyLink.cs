/*
 * Holds a catalog item id and looks it up in a dictionary the first time Value is read. An item
 * that is found is cached; otherwise the default value is returned.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Generic
{
    // Resolved when read: items link to items of catalogs filled after theirs.
    public class BackendLazyLink<T> where T : class
    {
        /// <summary>
        /// Has no id and no catalog, so its Value is always null.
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

        public string Id { get; private set; }

        public T Value
        {
            get
            {
                // A miss is not cached. The value stays null, so later reads look the id up again
                // and can find items added since.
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
            // An id abc prints as {abc}.
            return string.Format("{{{0}}}", this.Id);
        }
    }
}
