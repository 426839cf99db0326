/*
 * Carries per-label item amounts added on a mission pass, and reads them from and writes them back
 * to a loosely typed dictionary under one key.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selrolor.Zombicide.Backend.Missions
{
    public class BackendMissionPassSettings : IBackendMissionPassSettings
    {
        private const string PROPERTY_KEY_FOR_ADDED_ITEMS = "added_items";

        public BackendMissionPassSettings()
        {
            AddedItems = new Dictionary<string, int>();
        }

        public BackendMissionPassSettings(IDictionary<string, object> source)
        {
            // If the entry is absent or unreadable, the helper's null falls back to an empty map,
            // so this constructor never leaves AddedItems null.
            AddedItems = BackendHelpers.GetIntsDictionarySafely(source, PROPERTY_KEY_FOR_ADDED_ITEMS) ?? new Dictionary<string, int>();
        }

        public IDictionary<string, int> AddedItems { get; private set; }

        public IDictionary<string, object> ToDictionary()
        {
            // Each value is widened to long on the way out, so the dictionary form holds 64-bit
            // integers and not ints.
            return new Dictionary<string, object>
            {
                { PROPERTY_KEY_FOR_ADDED_ITEMS, AddedItems.ToDictionary(kv => kv.Key, kv => (object)(long)kv.Value) }
            };
        }
    }
}
