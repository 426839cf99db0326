/*
 * Reads a search result row into a numeric search id and a weighted list of weapon labels, then
 * picks one weapon at random in proportion to its weight. SearchId comes from the search_id field;
 * failing that, from parsing the last underscore-separated part of Id; failing that, it is 0. The
 * weapons field may be a comma-separated string, where each label gets weight 1. It may instead be
 * a list whose entries are either plain labels or dictionaries holding a weapon and a weight.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Search
{
    public class BackendSearchResult : BackendEntity, ISearchResult
    {
        private const string PROPERTY_KEY_FOR_SEARCH_ID = "search_id";
        private const string PROPERTY_KEY_FOR_WEAPONS = "weapons";
        private const string FIELD_KEY_FOR_WEAPON = "weapon";
        private const string FIELD_KEY_FOR_WEIGHT = "weight";

        private readonly List<KeyValuePair<string, float>> weapons = new List<KeyValuePair<string, float>>();

        public BackendSearchResult(IDictionary<string, object> source) : base(source)
        {
            SearchId = BackendHelpers.GetIntSafely(source, PROPERTY_KEY_FOR_SEARCH_ID) ?? BackendHelpers.ParseIntSafely(BackendHelpers.GetLastPartOfString(Id, "_")) ?? 0;

            object weaponsSource = BackendHelpers.GetObjectSafely(source, PROPERTY_KEY_FOR_WEAPONS);
            var weaponsText = weaponsSource as string;
            var weaponsList = weaponsSource as IEnumerable<object>;
            if (weaponsText != null)
            {
                // Labels are trimmed and empty ones dropped. Example: "a, b,,c" gives a, b and c,
                // each with weight 1.
                weapons.AddRange(weaponsText.Split(',').Select(label => label.Trim()).Where(label => label.Length > 0).Select(label => new KeyValuePair<string, float>(label, 1f)));
            }
            else if (weaponsList != null)
            {
                foreach (object entry in weaponsList)
                {
                    var entryDictionary = entry as IDictionary<string, object>;
                    string label = entryDictionary != null ? BackendHelpers.GetStringSafely(entryDictionary, FIELD_KEY_FOR_WEAPON) : entry as string;
                    // A dictionary entry with no weight counts as 1, and a plain string entry
                    // always has weight 1.
                    float weight = entryDictionary != null ? (float)(BackendHelpers.GetDecimalSafely(entryDictionary, FIELD_KEY_FOR_WEIGHT) ?? 1m) : 1f;
                    // Entries with an empty label or a weight of zero or below are skipped, so
                    // every stored weight is positive.
                    if (!string.IsNullOrEmpty(label) && weight > 0f)
                    {
                        weapons.Add(new KeyValuePair<string, float>(label, weight));
                    }
                }
            }
        }

        public int SearchId { get; private set; }

        public string GetRandomWeaponId()
        {
            if (weapons.Count == 0)
            {
                return null;
            }

            // Walks the list, subtracting weights until the roll falls inside one. Example:
            // weights a=1 and b=3 sum to 4; a roll of 0.5 picks a, and 2.5 becomes 1.5 after
            // subtracting a, which picks b. UnityEngine.Random.Range includes the upper bound for
            // floats, so a roll equal to the sum falls through to the last weapon.
            float roll = UnityEngine.Random.Range(0f, weapons.Sum(weapon => weapon.Value));
            foreach (KeyValuePair<string, float> weapon in weapons)
            {
                if (roll < weapon.Value)
                {
                    return weapon.Key;
                }
                roll -= weapon.Value;
            }
            return weapons[weapons.Count - 1].Key;
        }
    }
}
