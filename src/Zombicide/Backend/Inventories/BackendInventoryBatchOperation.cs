/*
 * Records how to undo a batch of inventory changes. For each touched metadata key, it keeps the
 * inverse operation in a MetadataUpdate: an insert is undone by a removal, and an update or
 * removal is undone by restoring the old value. It also keeps a per-key count-control map. Both
 * are saved inside Content under two fixed keys, and the backup is stored under "backups/{Id}".
 * The crossing checks let a caller see whether another set of keys overlaps this batch.
 */
using System;
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Inventories
{

    public class BackendInventoryBatchOperation : BackendInventoryBaseResource, IBackendInventoryBatchOperation
    {

        #region BackendInventoryBatchOperation ( BackendInventory inventory )
	    public BackendInventoryBatchOperation(IBackendInventory inventory) : this(inventory, null)
        {}

        public BackendInventoryBatchOperation(IBackendInventory inventory, IDictionary<string, object> dictionary) : base(inventory, dictionary)
        {
            // A backup loaded from a dictionary keeps its saved Id and Type. A new one gets a
            // generated Id and the "InventoryBackup" type.
            Id          = Id    ?? BackendHelpers.GenerateId();
            Type		= Type  ?? TypeIdentifier;
            // These two fields are restored from Content when a saved backup is loaded, and they
            // start empty for a new batch.
            this.InventoryCountControl  = BackendHelpers.GetIntsDictionarySafely  (this.Content, PROPERTY_KEY_FOR_INVENTORY_COUNT_CONTROL) ?? new Dictionary<string, int>();
            this.MetadataBackup         = new MetadataUpdate                      (BackendHelpers.GetDictionarySafely   (this.Content, PROPERTY_KEY_FOR_METADATA_BACKUP));
        }
        #endregion

		public IDictionary<string, int> InventoryCountControl { get; private set; }
		public IMetadataUpdate          MetadataBackup        { get; private set; }

	    #region BackendInventoryBatchOperation
		/// <summary>
		/// Undoing an insert means deleting the key, so the backup records a removal.
		/// </summary>
		public void AddInsert (string key)                          { this.MetadataBackup.AddRemove(key); }
		/// <summary>
		/// Only the first backup per key is kept, so the value from before the batch survives later
		/// changes. For example, if k goes 1 to 2 to 3, the backup holds 1. If k was first
		/// inserted, the pending removal stays.
		/// </summary>
		public void AddUpdate (string key, object backup)           { if( this.MetadataBackup.ContainsKey(key) )  { return; } this.MetadataBackup.AddUpdate(key, backup); }
		/// <summary>
		/// A removal is undone by restoring the old value, the same way as an update.
		/// </summary>
		public void AddRemove (string key, object backup)           { this.AddUpdate( key, backup ); }
        #endregion

        #region IBackendInventoryBatchOperation
        public override string MetadataKey
        {
	        get
            {
		        // With Id "b7" the key is "backups/b7". Without an Id there is no key.
		        return	string.IsNullOrEmpty( Id )
			        ? 	null
			        :	string.Format(METADATA_KEY_FORMAT, Id);
            }
        }
        #endregion

        #region IDictConvertable
		public override IDictionary<string, object> ToDictionary()
		{
		    // Content is rebuilt from the two live fields on every call, so any other keys it held
		    // are dropped. Empty parts are left out.
		    Content.Clear();

			BackendHelpers.AddIfNotNullOrEmpty( Content, PROPERTY_KEY_FOR_INVENTORY_COUNT_CONTROL,  this.InventoryCountControl );
			BackendHelpers.AddIfNotNullOrEmpty( Content, PROPERTY_KEY_FOR_METADATA_BACKUP,          this.MetadataBackup.ToDictionary() );

			return base.ToDictionary();
		}
        #endregion

	    /// <summary>
	    /// A null or empty key set never crosses. Otherwise the result is true as soon as one key
	    /// has a count-control entry.
	    /// </summary>
	    public bool IsCountKeysCrossingWith( ICollection<string> keys )
        {
            if( keys == null || keys.Count == 0 )
            {
                return false;
            }

            foreach( string key in keys )
            {
                if( this.InventoryCountControl.ContainsKey( key ) )
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A key counts as crossing whether the backup holds it as a pending update or as a pending
        /// removal.
        /// </summary>
        public bool IsMetadataKeysCrossingWith( ICollection<string> keys )
        {
            if( keys == null || keys.Count == 0 )
            {
                return false;
            }

            foreach( string key in keys )
            {
                if( this.MetadataBackup.ContainsKey( key ) )
                {
                    return true;
                }
            }

            return false;
        }

        public const string TypePath           = "backups";
        public const string TypeIdentifier     = "InventoryBackup";
        private const string PROPERTY_KEY_FOR_INVENTORY_COUNT_CONTROL   = "count_control";
        private const string PROPERTY_KEY_FOR_METADATA_BACKUP           = "metadata_backup";
        private const string METADATA_KEY_FORMAT = TypePath + "/{0}";
	}

}
