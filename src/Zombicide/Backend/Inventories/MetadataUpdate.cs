/*
 * Collects pending metadata changes as two parts: a key-to-value map of updates and a list of
 * removed keys. Adding a key to one part removes it from the other, so each key sits in at most
 * one. ToDictionary and the dictionary constructor round-trip both parts under "updated_metadata"
 * and "removed_metadata". GetMetadataKey derives a storage key from an arbitrary object.
 */
using System.Collections.Generic;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend;

namespace           Selrolor.Zombicide.Backend.Inventories
{

    public class MetadataUpdate : IMetadataUpdate
    {
        /// <summary>
        /// A missing or zero-count part both count as empty, so a freshly constructed instance is
        /// empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return
                        (this.UpdatedMetadata == null || this.UpdatedMetadata.Count == 0)
                    &&  (this.RemovedMetadata == null || this.RemovedMetadata.Count == 0);
            }
        }

        public MetadataUpdate() : this(null)
        {}

        /// <summary>
        /// When loading, either part that is missing from the dictionary starts as a new empty
        /// collection. A null dictionary therefore yields an empty update.
        /// </summary>
        public MetadataUpdate(IDictionary<string, object> dictionary)
        {
            this.UpdatedMetadata    = BackendHelpers.GetDictionarySafely(dictionary, PROPERTY_KEY_FOR_UPDATED_METADATA)   ?? new Dictionary<string, object>();
            this.RemovedMetadata    = BackendHelpers.GetStringsListSafely(dictionary, PROPERTY_KEY_FOR_REMOVED_METADATA)  ?? new List<string>();
        }

        /// <summary>
        /// The order of checks sets the precedence. An object's own MetadataKey is used first, then
        /// an Entity's Id, then ToString. A null value returns null.
        /// </summary>
        public static string GetMetadataKey( object value )
        {
            if( value == null )
            {
                return null;
            }

            IBackendInventoryMetadataKey backendInventoryMetadataKey = value as IBackendInventoryMetadataKey;
            if( backendInventoryMetadataKey != null )
            {
                return backendInventoryMetadataKey.MetadataKey;
            }

            var entityValue = value as Entity;
            if( entityValue != null )
            {
                return entityValue.Id;
            }

            return value.ToString();
        }

        public List<string>                    RemovedMetadata  { get; private set; }
        public Dictionary<string, object>  UpdatedMetadata  { get; private set; }

        public void AddInsert (string key, object value)    { this.AddUpdate( key, value ); }
        /// <summary>
        /// A null or empty key is ignored. A later value overwrites an earlier one and cancels a
        /// pending removal. For example, AddRemove("a") followed by AddUpdate("a", 5) leaves
        /// updates {a: 5} and no removals.
        /// </summary>
        public void AddUpdate (string key, object value)
        {
            if( string.IsNullOrEmpty( key ) )
            {
                return;
            }

            if( this.RemovedMetadata.Contains( key ) )  				{ this.RemovedMetadata.Remove( key ); }
            this.UpdatedMetadata[ key ] = value;
        }

        /// <summary>
        /// Removing drops any pending update for the key. The Contains check keeps the removal list
        /// free of duplicates.
        /// </summary>
        public void AddRemove (string key)
        {
            if( string.IsNullOrEmpty( key ) )
            {
                return;
            }

            if( this.UpdatedMetadata.ContainsKey( key ) )             { this.UpdatedMetadata.Remove( key ); }
            if( this.RemovedMetadata.Contains( key ) ) 				{ return; }
            this.RemovedMetadata.Add ( key );
        }

        /// <summary>
        /// The result is true for a key pending in either part. Null or empty keys are never
        /// contained.
        /// </summary>
        public bool ContainsKey( string key )
        {
            if( string.IsNullOrEmpty( key ) )
            {
                return false;
            }

            if( this.UpdatedMetadata.ContainsKey( key ) ) 			{ return true; }
            if( this.RemovedMetadata.Contains( key ) ) 			{ return true; }
            return false;
        }

        /// <summary>
        /// Empty parts are omitted, so an empty update produces an empty dictionary. Reading that
        /// dictionary back gives empty collections again.
        /// </summary>
        public IDictionary<string, object> ToDictionary ()
        {
            Dictionary<string, object> result = new Dictionary<string, object> ();
            BackendHelpers.AddIfNotNullOrEmpty( result, PROPERTY_KEY_FOR_UPDATED_METADATA, this.UpdatedMetadata );
            BackendHelpers.AddIfNotNullOrEmpty( result, PROPERTY_KEY_FOR_REMOVED_METADATA, this.RemovedMetadata );
            return result;
        }

        private const string PROPERTY_KEY_FOR_REMOVED_METADATA     = "removed_metadata";
        private const string PROPERTY_KEY_FOR_UPDATED_METADATA       = "updated_metadata";
    }

}
