/*
 * Keeps four counts for one inventory item: free, blocked, upgraded and promised. Three
 * switch-based methods read, overwrite or adjust whichever count a BackendInventoryItemCountType
 * selects. An unlisted type reads as 0, and writes to it are ignored. Because this is a struct,
 * Set and Update change only the copy they are called on. A copy taken from a property or
 * collection must be stored back, or the change is lost.
 */
namespace Selrolor.Zombicide.Backend.Inventories
{
    public struct BackendInventoryItemCounts 
    {
        public  int BlockedCount;
        public  int FreeCount;
        public  int UpgradedCount;
        public  int PromisedCount;

        /// <summary>
        /// An unlisted count type returns 0 rather than throwing.
        /// </summary>
        public int      GetInventoryCount(  BackendInventoryItemCountType   countType )
        {
            switch( countType )
            {
                case     BackendInventoryItemCountType.Free:
                    return                  this.FreeCount;

                case     BackendInventoryItemCountType.Blocked:
                    return                  this.BlockedCount;

                case     BackendInventoryItemCountType.Upgraded:
                    return                  this.UpgradedCount;

                case     BackendInventoryItemCountType.Promised:
                    return                  this.PromisedCount;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// The value replaces the selected count outright. An unlisted type leaves every count
        /// unchanged.
        /// </summary>
        public void     SetInventoryCount(  int                             value,
                                        BackendInventoryItemCountType   countType )
        {
            switch( countType )
            {
                case    BackendInventoryItemCountType.Free:
                    this.FreeCount      = value;
                    break;

                case    BackendInventoryItemCountType.Blocked:
                    this.BlockedCount   = value;
                    break;

                case    BackendInventoryItemCountType.Upgraded:
                    this.UpgradedCount  = value;
                    break;

                case    BackendInventoryItemCountType.Promised:
                    this.PromisedCount  = value;
                    break;

                default:
                    return;
            }
        }

        /// <summary>
        /// delta may be negative and is added with no lower bound. For example, FreeCount 3 with
        /// delta -5 becomes -2.
        /// </summary>
        public void     UpdateInventoryCount(   int                         delta,
                                                BackendInventoryItemCountType deltaType )
        {
            switch( deltaType )
            {
                case    BackendInventoryItemCountType.Free:
                    this.FreeCount      += delta;
                    break;

                case    BackendInventoryItemCountType.Blocked:
                    this.BlockedCount   += delta;
                    break;

                case    BackendInventoryItemCountType.Upgraded:
                    this.UpgradedCount  += delta;
                    break;

                case    BackendInventoryItemCountType.Promised:
                    this.PromisedCount  += delta;
                    break;

                default:
                    return;
            }
        }
    }
}
