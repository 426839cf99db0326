/*
 * Loads per-rarity ability unlock levels at construction from the "CharacterAbilitiesUnlocks"
 * entry of the "db_configurations" spreadsheet. Each row of the entry's "value" list maps its
 * rarity text to an array of four levels in the order blue, yellow, orange, red.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Loading.Spreadsheets;

namespace Selrolor.Zombicide.Backend.IngameSettings
{
    public class BackendIngameSettings : IBackendIngameSettings
    {
        private const string FILE_LABEL_FOR_SPREADSHEET = "db_configurations";
        private const string RESOURCE_LABEL_FOR_ENTRY = "CharacterAbilitiesUnlocks";

        private const string FIELD_KEY_FOR_ABILITYUNLOCK_RARITY = "rarity";

        private const string FIELD_KEY_FOR_ABILITYUNLOCK_LEVEL_BLUE = "blue_level";
        private const string FIELD_KEY_FOR_ABILITYUNLOCK_LEVEL_YELLOW = "yellow_level";
        private const string FIELD_KEY_FOR_ABILITYUNLOCK_LEVEL_ORANGE = "orange_level";
        private const string FIELD_KEY_FOR_ABILITYUNLOCK_LEVEL_RED = "red_level";

        private readonly BackendData _backendData;

        public BackendIngameSettings(BackendData backendData)
        {
            _backendData = backendData;
            AbilityUnlocks = new Dictionary<string, int[]>();
            var spreadsheetEntries = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
            var entry = SpreadsheetsHelper.GetEntry(spreadsheetEntries, RESOURCE_LABEL_FOR_ENTRY);
            // If the entry has no value list, AbilityUnlocks stays empty.
            var valueList = entry.GetListSafely("value");

            if (valueList != null)
            {
                for (int i = 0; i < valueList.Count; i++)
                {
                    var itemValue = valueList.GetListItemSafely<IDictionary<string, object>>(i);

                    if (itemValue != null)
                    {
                        // A missing rarity is stored under the empty-string key.
                        var rarity = itemValue.GetStringSafely(FIELD_KEY_FOR_ABILITYUNLOCK_RARITY) ?? string.Empty;
                        var unlockLevels = new List<int>();

                        // A missing level becomes 0, so every array has exactly four items and
                        // index 0..3 always maps to blue..red.
                        unlockLevels.Add(itemValue.GetIntSafely(FIELD_KEY_FOR_ABILITYUNLOCK_LEVEL_BLUE) ?? 0);
                        unlockLevels.Add(itemValue.GetIntSafely(FIELD_KEY_FOR_ABILITYUNLOCK_LEVEL_YELLOW) ?? 0);
                        unlockLevels.Add(itemValue.GetIntSafely(FIELD_KEY_FOR_ABILITYUNLOCK_LEVEL_ORANGE) ?? 0);
                        unlockLevels.Add(itemValue.GetIntSafely(FIELD_KEY_FOR_ABILITYUNLOCK_LEVEL_RED) ?? 0);

                        // Dictionary.Add throws on a duplicate key, so two rows with the same
                        // rarity, or two rows both lacking one, make construction throw.
                        AbilityUnlocks.Add(rarity, unlockLevels.ToArray());
                    }
                }
            }
        }

        public Dictionary<string, int[]> AbilityUnlocks { get; private set; }
    }
}
