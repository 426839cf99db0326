/*
 * Records what one inventory transaction changes. The object is itself its list of count changes,
 * and it also keeps a separate list of metadata changes, both matched by item reference. Adding
 * merges with earlier entries. A count change adds to the entry with the same item and delta type.
 * An entity change replaces the newest entity entry for that item and goes to the front. A content
 * change replaces the newest entry for the same item and key and goes to the end. With no
 * inventory storage, every add does nothing and the count query returns 0. BackendInventoryHelpers
 * then reduce count-change lists, either merged by catalog item or cut down to the positive
 * deltas.
 */
using System;
using System.Collections.Generic;
using Selrolor.Playlive.Entities;
using Selrolor.Playlive;

namespace Selrolor.Zombicide.Backend.Inventories
{

    public class BackendInventoryChanges : List<BackendInventoryChange>, IBackendInventoryChanges
    {
        private const int DEFAULT_COUNT_CHANGES_LIST_CAPACITY = 4;

        #region BackendInventoryChanges ( BackendInventoryStorage inventoryStorage = null, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic)
        /// <summary>
        /// Each instance gets a newly generated Id. Without an explicit mode the transaction is
        /// Pessimistic.
        /// </summary>
        public BackendInventoryChanges( IBackendInventoryStorage inventoryStorage = null, BackendInventoryOperationMode transactionMode = BackendInventoryOperationMode.Pessimistic) : base( DEFAULT_COUNT_CHANGES_LIST_CAPACITY )
        {
            this.InventoryStorage = inventoryStorage;
            this.Id               = BackendHelpers.GenerateId();
            this.ContentChanges   = new List<BackendInventoryMetadataChange>();
            // CountChanges is the object itself, so entries added through it are also the List<>
            // elements that callers enumerate.
            this.CountChanges     = this;
            this.TransactionMode  = transactionMode;
        }
        #endregion

		#region IBackendInventoryChanges

		public           string                           Id             { get; private set; }
		public  IBackendInventory                         Inventory     { get { return this.InventoryStorage != null ? this.InventoryStorage.Inventory : null; } }
        public  IBackendInventoryStorage                  InventoryStorage { get; private set; }
        /// <summary>
        /// Success only means that no Error has been set.
        /// </summary>
        public  virtual bool                              IsSuccess     { get { return this.Error == null; } }
        public  Exception                                 Error         { get; set; }

        public  IList<BackendInventoryChange>             CountChanges  { get; private set; }
        public  IList<BackendInventoryMetadataChange>     ContentChanges  { get; private set; }

        public  BackendInventoryOperationMode             TransactionMode { get; private set; }
		#endregion 

        public void AddCountChange( BackendInventoryItem inventoryItem, BackendInventoryItemCountType deltaType, int delta, bool isVirtual = false )
        {            
            if( this.InventoryStorage == null )
            {
                return;
            }

            // Searches from the newest entry backward. For example, Free +2 and then Free +3 for
            // item X give one entry with delta 5, while Promised +1 for X adds a separate entry.
            for( int i = this.CountChanges.Count - 1; i >= 0; i-- )
            {
                BackendInventoryChange   candidate = (BackendInventoryChange) this.CountChanges[i];
                if( !ReferenceEquals( inventoryItem, candidate.InventoryItem ) )
                {
                    continue;
                }

                if( deltaType != candidate.DeltaType )
                {
                    continue;
                }

                candidate.Delta += delta;
                // Writing the candidate back at index i stores the new delta in the list, whether
                // the element is a struct or a class.
                this.CountChanges[i] = candidate;
                return;
            }

            // The catalog item is looked up by the inventory item's catalog label in the
            // inventory's Catalog, treated as a dictionary.
            this.CountChanges.Add( new BackendInventoryChange() 
            {
                Inventory           = this.Inventory,
                InventoryItem       = inventoryItem,
                InventoryTransaction = this,
                IsVirtual           = isVirtual,

                CatalogItem         = BackendHelpers.GetValueSafely(    this.InventoryStorage.Inventory.Catalog as IDictionary<string, IBackendInventoryCatalogItem> 
                                                                     ,   inventoryItem.CatalogItem.Label
                                                                     ,   default(IBackendInventoryCatalogItem)),

                Delta               = delta,
                DeltaType           = deltaType
                } );
        }

        public void AddCountChange( IEnumerable<BackendInventoryItem> inventoryItems, BackendInventoryItemCountType deltaType, int delta, bool isVirtual = false )
        {
            if( inventoryItems == null )
            {
                return;
            }

            foreach( var inventoryItem in inventoryItems )
            {
                this.AddCountChange( inventoryItem, deltaType, delta, isVirtual );
            }
        }

        /// <summary>
        /// Does nothing for a null item or when there is no storage. The newest earlier entity
        /// entry for the item is replaced, and the new one goes to index 0.
        /// </summary>
        public void AddEntityChange( BackendInventoryItem inventoryItem, BackendInventoryMetadataChangeOperations changeOperation )
        {
            if( inventoryItem == null )
            {
                return;
            }

            if( this.InventoryStorage == null )
            {
                return;
            }

            for( int i = this.ContentChanges.Count - 1; i >= 0; i-- )
            {
                BackendInventoryMetadataChange   candidate = (BackendInventoryMetadataChange) this.ContentChanges[i];
                if( !ReferenceEquals( inventoryItem, candidate.InventoryItem ) )
                {
                    continue;
                }

                if( candidate.Container != BackendInventoryMetadataChangeContainers.Entity )
                {
                    continue;
                }

                // Breaking here removes only the most recent matching entry.
                this.ContentChanges.RemoveAt( i );
                break;
            }

            this.ContentChanges.Insert( 0, new BackendInventoryMetadataChange() 
            {
                Container           = BackendInventoryMetadataChangeContainers.Entity,
                InventoryItem       = inventoryItem,
                Operation           = changeOperation,
                Value               = inventoryItem
                } );
        }

        /// <summary>
        /// A null item or an empty key is ignored. Setting key k to 2 and then to 3 for the same
        /// item leaves one entry at the end of the list with the value 3.
        /// </summary>
        public void AddContentChange( BackendInventoryItem inventoryItem, BackendInventoryMetadataChangeOperations changeOperation, string key, object value = null )
        {
            if( inventoryItem == null )
            {
                return;
            }

            if( string.IsNullOrEmpty( key ) )
            {
                return;
            }

            if( this.InventoryStorage == null )
            {
                return;
            }

            for( int i = this.ContentChanges.Count - 1; i >= 0; i-- )
            {
                BackendInventoryMetadataChange candidate = (BackendInventoryMetadataChange) this.ContentChanges[i];
                if( !ReferenceEquals( inventoryItem, candidate.InventoryItem ) )
                {
                    continue;
                }

                if( candidate.Container != BackendInventoryMetadataChangeContainers.Content )
                {
                    continue;
                }

                if( !string.Equals( key, candidate.Key ) )
                {
                    continue;
                }

                this.ContentChanges.RemoveAt( i );
                break;
            }

            this.ContentChanges.Add( new BackendInventoryMetadataChange() 
            {
                Container           = BackendInventoryMetadataChangeContainers.Content,
                InventoryItem       = inventoryItem,
                Key                 = key,
                Operation           = changeOperation,
                Value               = value
            } );
        }

        public void AddContentChange( IEnumerable<BackendInventoryItem> inventoryItems, BackendInventoryMetadataChangeOperations changeOperation, string key, object value = null )
        {
            if( inventoryItems == null )
            {
                return;
            }

            foreach( var inventoryItem in inventoryItems )
            {
                this.AddContentChange( inventoryItem, changeOperation, key, value );
            }
        }

        /// <summary>
        /// Adds up the deltas of the entries for this item whose DeltaType bits all lie within
        /// deltaType, treated as a bit mask. A combined mask therefore also counts entries of each
        /// single type it includes. It returns 0 for a null item or when there is no storage.
        /// </summary>
        public int GetInventoryItemCountChange( BackendInventoryItem inventoryItem, BackendInventoryItemCountType deltaType )
        {
            int result                  = 0;

            if( inventoryItem == null )
            {
                return result;
            }

            if( this.InventoryStorage == null )
            {
                return result;
            }

            for( int i = this.CountChanges.Count - 1; i >= 0; i-- )
            {
                BackendInventoryChange   candidate = (BackendInventoryChange) this.CountChanges[i];
                if( !ReferenceEquals( inventoryItem, candidate.InventoryItem ) )
                {
                    continue;
                }

                if( ( candidate.DeltaType & deltaType ) == candidate.DeltaType )
                {
                    result += candidate.Delta;
                }
            }

            return result;
        }

        public override string ToString()
        {
            return	string.Format(    "{{{0}}}",			            this.Id ); 
        }
    }

    public static class BackendInventoryHelpers
    {
        /// <summary>
        /// One dictionary shared by every call. It is cleared before and after each use, so only
        /// one packing call can run at a time.
        /// </summary>
        private static Dictionary<string, int> packedInventoryChangesIndexses = new Dictionary<string, int>();
        /// <summary>
        /// Merges entries by CatalogItem.Id, whatever their item or delta type. The first entry
        /// keeps its position and fields and takes the summed delta. For example, A+2, B+1, A+3
        /// gives A+5, B+1. A null list returns null.
        /// </summary>
        public static IList<BackendInventoryChange> PackInventoryChange(this IList<BackendInventoryChange> inventoryChanges)
        {
            if (inventoryChanges == null)
            {
                return null;
            }

            packedInventoryChangesIndexses.Clear();

            List<BackendInventoryChange> result = new List<BackendInventoryChange>(inventoryChanges.Count);

            for (int i = 0; i < inventoryChanges.Count; i++)
            {
                BackendInventoryChange inventoryChange = inventoryChanges[i];
                int indexOfCandidate;
                if (packedInventoryChangesIndexses.TryGetValue(inventoryChange.CatalogItem.Id, out indexOfCandidate))
                {
                    var candidate = result[indexOfCandidate];
                    candidate.Delta += inventoryChange.Delta;
                    result[indexOfCandidate] = candidate;
                }
                else
                {
                    var candidate = inventoryChange;
                    result.Add(candidate);
                    indexOfCandidate = result.Count - 1;
                    packedInventoryChangesIndexses[inventoryChange.CatalogItem.Id] = indexOfCandidate;
                }
            }

            packedInventoryChangesIndexses.Clear();
            return result;
        }

        /// <summary>
        /// Keeps only the entries with a delta above zero, in their original order. For example,
        /// A+5, B+0, C-2 gives A+5. A null list returns null.
        /// </summary>
        public static IList<BackendInventoryChange> RemoveDecInventoryChange(this IList<BackendInventoryChange> inventoryChanges)
        {
            if (inventoryChanges == null)
            {
                return null;
            }

            List<BackendInventoryChange> result = new List<BackendInventoryChange>(inventoryChanges.Count);

            for (int i = 0; i < inventoryChanges.Count; i++)
            {
                BackendInventoryChange inventoryChange = inventoryChanges[i];
                if (inventoryChange.Delta <= 0)
                {
                    continue;
                }

                result.Add(inventoryChange);
            }

            return result;
        }
    }

}
