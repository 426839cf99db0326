/*
 * Counts of items by key, written as an id plus an items object. Counts are widened to long in the
 * output. A null Items gives an empty object instead of a missing key.
 */
using System.Collections.Generic;

namespace Selrolor.Playlive.Entities
{
    public class Inventory : Entity
    {
        #region Constants

        public const string FIELD_NAME_FOR_ITEMS = "items";

        #endregion

        #region Constructors

        public Inventory()
        {
            // Starts empty, so the items key is present even before any item is added.
            this.Items = new Dictionary<string, uint>();
        }

        #endregion

        #region Properties

        public IDictionary<string, uint> Items { get; set; }

        #endregion

        #region IDictConvertable

        public override IDictionary<string, object> ToDictionary()
        {
            var items = new Dictionary<string, object>();
            if (this.Items != null)
            {
                foreach (KeyValuePair<string, uint> kv in this.Items)
                {
                    // A uint fits in a long, so no count can overflow here.
                    items[kv.Key] = (long)kv.Value;
                }
            }
            return new Dictionary<string, object>
            {
                { "id", this.Id },
                { FIELD_NAME_FOR_ITEMS, items }
            };
        }

        #endregion
    }
}
