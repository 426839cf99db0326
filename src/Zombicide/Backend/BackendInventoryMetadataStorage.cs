/*
 * Presents a wrapped key-value storage as if only its keys under the "inventory_md/" prefix
 * existed. It does this by handing BackendTransformedStorage two key mappings: one strips the
 * prefix and the other prepends it. For example, "inventory_md/items/a" maps to "items/a" and
 * back.
 */
using Selrolor.Zombicide.Backend.Collections;

namespace Selrolor.Zombicide.Backend
{

    public sealed class BackendInventoryMetadataStorage : BackendTransformedStorage
    {
        private const string DATA_PATH = "inventory_md/";

        public BackendInventoryMetadataStorage(IBackendKeyValueStorageGeneric storage) 
            : base(storage, InternalKeyTransformer, ExternalKeyTransformer)
        { }

        /// <summary>
        /// A null key, or a key outside the prefix, yields false and a null result, so it has no
        /// counterpart on the other side.
        /// </summary>
        private static bool InternalKeyTransformer(string originalKey, out string transformedKey)
        {
            if (!ReferenceEquals(originalKey, null) && originalKey.StartsWith(DATA_PATH))
            {
                transformedKey = originalKey.Substring(DATA_PATH.Length);
                return true;
            }

            transformedKey = null;
            return false;
        }

        /// <summary>
        /// Any non-null key is accepted and prefixed, so "backups/x" becomes
        /// "inventory_md/backups/x".
        /// </summary>
        private static bool ExternalKeyTransformer(string originalKey, out string transformedKey)
        {
            if (!ReferenceEquals(originalKey, null))
            {
                transformedKey = DATA_PATH + originalKey;
                return true;
            }

            transformedKey = null;
            return false;
        }
    }
}
