/*
 * Describes one reward tier: a rank range as two int fields, plus an items collection converted
 * from the raw items dictionary on first read.
 */
using System;

namespace Belvinia.Entities
{
    [Serializable]
    public class RewardInfo : DictionaryBasedEntity
    {
        private Inventory.ItemsCollection itemsInstance;

        public int rank_range_start
        {
            get
            {
                return getValueOrDefault<int>("rank_range_start");
            }
            set
            {
                setValue("rank_range_start", value);
            }
        }

        public int rank_range_end
        {
            get
            {
                return getValueOrDefault<int>("rank_range_end");
            }
            set
            {
                setValue("rank_range_end", value);
            }
        }

        public Inventory.ItemsCollection items
        {
            get
            {
                if (itemsInstance == null)
                {
                    var itemsDict = getAsDict("items");
                    // The converted collection is written back under items with setValue. If
                    // FromDict gives null, the cache stays empty and conversion runs again on the
                    // next read.
                    itemsInstance = Inventory.ItemsCollection.FromDict(itemsDict);
                    setValue("items", itemsInstance);
                }

                return itemsInstance;
            }
            set
            {
                itemsInstance = value;
                setValue("items", value);
            }
        }
    }
}
