/*
 * Wraps another key-value storage and rewrites keys in both directions through two transformer
 * delegates supplied by subclasses. Reads map stored keys to outward keys, and writes map outward
 * keys to stored keys. In each direction, any key the transformer rejects is left out. Id and
 * ToString pass through to the wrapped storage. Every operation tolerates a missing storage,
 * except UpdateProperties, which rejects.
 */
using System.Collections.Generic;
using RSG;
using Selrolor.Zombicide.Backend.Collections;

namespace Selrolor.Zombicide.Backend
{
    public abstract class BackendTransformedStorage : IBackendKeyValueStorageGeneric
    {
        private readonly IBackendKeyValueStorageGeneric storage;
        /// <summary>
        /// Applied to keys read from the wrapped storage. It turns them into the keys exposed by
        /// Properties, or rejects them to hide them.
        /// </summary>
        private readonly DictionaryKeyTransformer<string> internalKeyTransformer;
        /// <summary>
        /// Applied to caller keys, both updated and removed, to turn them into the keys written to
        /// the wrapped storage.
        /// </summary>
        private readonly DictionaryKeyTransformer<string> externalKeyTransformer;

        protected BackendTransformedStorage(IBackendKeyValueStorageGeneric storage, DictionaryKeyTransformer<string> internalKeyTransformer, DictionaryKeyTransformer<string> externalKeyTransformer)
        {
            this.storage = storage;
            this.internalKeyTransformer = internalKeyTransformer;
            this.externalKeyTransformer = externalKeyTransformer;
        }

        public string Id
        {
            get { return this.storage != null ? this.storage.Id : null; }
        }

        public IDictionary<string, object> Properties
        {
            get
            {
                // A fresh dictionary is built on each read, so editing the result does not write
                // back; use UpdateProperties for that.
                var result = new Dictionary<string, object>();
                if (this.storage != null && this.storage.Properties != null)
                {
                    foreach (KeyValuePair<string, object> property in this.storage.Properties)
                    {
                        string key;
                        // If two stored keys map to the same outward key, the one enumerated later
                        // overwrites the earlier one.
                        if (this.internalKeyTransformer(property.Key, out key))
                        {
                            result[key] = property.Value;
                        }
                    }
                }
                return result;
            }
        }

        public IPromise UpdateProperties(IDictionary<string, object> properties, IEnumerable<string> removed = null)
        {
            if (this.storage == null)
            {
                return Promise.Rejected(new System.InvalidOperationException("Storage is not defined"));
            }

            var storageProperties = new Dictionary<string, object>();
            if (properties != null)
            {
                foreach (KeyValuePair<string, object> property in properties)
                {
                    string key;
                    if (this.externalKeyTransformer(property.Key, out key))
                    {
                        storageProperties[key] = property.Value;
                    }
                }
            }

            var storageRemoved = new List<string>();
            if (removed != null)
            {
                foreach (string removedKey in removed)
                {
                    string key;
                    // A removed key that the transformer rejects is skipped silently rather than
                    // reported.
                    if (this.externalKeyTransformer(removedKey, out key))
                    {
                        storageRemoved.Add(key);
                    }
                }
            }

            // An empty removal list is passed on as null, the same as when the caller gave none.
            return this.storage.UpdateProperties(storageProperties, storageRemoved.Count != 0 ? storageRemoved : null);
        }

        public override string ToString()
        {
            return this.storage != null ? this.storage.ToString() : "{}";
        }
    }
}
