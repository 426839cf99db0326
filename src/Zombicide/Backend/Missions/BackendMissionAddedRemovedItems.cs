/*
 * Tallies item counts by label in two separate maps, one for added items and one for removed
 * items, and both maps start empty.
 */
using System.Collections.Generic;

namespace Selrolor.Zombicide.Backend.Missions
{
    public class BackendMissionAddedRemovedItems
    {
        public BackendMissionAddedRemovedItems()
        {
            AddedItems = new Dictionary<string, uint>();
            RemovedItems = new Dictionary<string, uint>();
        }

        public IDictionary<string, uint> AddedItems { get; private set; }

        public IDictionary<string, uint> RemovedItems { get; private set; }

        public static void AddItemTo(IDictionary<string, uint> items, string label, uint count)
        {
            // A label that is absent leaves current at zero, so the first add stores count, and
            // later adds accumulate: 3 then 2 gives 5.
            uint current;
            items.TryGetValue(label, out current);
            items[label] = current + count;
        }
    }
}
