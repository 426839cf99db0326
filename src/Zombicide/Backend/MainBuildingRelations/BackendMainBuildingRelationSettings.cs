/*
 * Reads per-level scavenge and zombie-drop tuning from the MainBuildingRelations entry of the
 * db_configurations spreadsheet once, at construction, and keeps each setting as a list ordered by
 * main building level. Each property looks up the main building through a lazy link and picks the
 * list element for its current level. Because the level is read on every access, values follow the
 * building as it levels up without reloading the spreadsheet. The shared helper
 * ValueByMainBuildingLevel clamps the level into the list's range and falls back to the type's
 * default when the building or the list is absent.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Loading.Spreadsheets;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.MainBuildingRelations
{
    /// <summary>
    /// Tells JetBrains code analysis that this class is created without a direct reference in code,
    /// so it is not reported as unused.
    /// </summary>
    [UsedImplicitly]
    public class BackendMainBuildingRelationSettings : IBackendMainBuildingRelationSettings
    {
        /// <summary>
        /// Id of the building whose level selects the element from every list below.
        /// </summary>
        private const string MAIN_BUILDING_ID = "bu_city_hall";
        /// <summary>
        /// Spreadsheet file and entry that hold all settings; the remaining labels are keys inside
        /// that entry's "value" dictionary.
        /// </summary>
        private const string FILE_LABEL_FOR_SPREADSHEET = "db_configurations";
        private const string RESOURCE_LABEL_FOR_ENTRY = "MainBuildingRelations";
        private const string RESOURCE_LABEL_FOR_ZOMBIE_DROPS = "zombie_drop_amount";
        private const string RESOURCE_LABEL_FOR_SCAVENGE_NORMAL_ZOMBIE_MULTIPLIER = "scavenge_normal_zombie_multiplier";
        private const string RESOURCE_LABEL_FOR_SCAVENGE_HARD_ZOMBIE_MULTIPLIER = "scavenge_hard_zombie_multiplier";
        private const string RESOURCE_LABEL_FOR_SCAVENGE_NIGHTMARE_ZOMBIE_MULTIPLIER = "scavenge_nightmare_zombie_multiplier";
        private const string RESOURCE_LABEL_FOR_SCAVENGE_NORMAL_REWARD_MULTIPLIER = "scavenge_normal_reward_multiplier";
        private const string RESOURCE_LABEL_FOR_SCAVENGE_HARD_REWARD_MULTIPLIER = "scavenge_hard_reward_multiplier";
        private const string RESOURCE_LABEL_FOR_SCAVENGE_NIGHTMARE_REWARD_MULTIPLIER = "scavenge_nightmare_reward_multiplier";
        private const string RESOURCE_LABEL_FOR_SCAVENGE_FIRST_CHAPTER = "scavenge_first_chapter";
        private const string RESOURCE_LABEL_FOR_SCAVENGE_LAST_CHAPTER = "scavenge_last_chapter";
        private const string RESOURCE_LABLE_FOR_SCAVENGE_BRONZE_GACHA = "scavenge_gacha_bronze_label";
        private const string RESOURCE_LABLE_FOR_SCAVENGE_SILVER_GACHA = "scavenge_gacha_silver_label";
        private const string RESOURCE_LABLE_FOR_SCAVENGE_GOLD_GACHA = "scavenge_gacha_gold_label";
        /// <summary>
        /// Resolved through Value on each property access rather than once, so the current building
        /// level is always used.
        /// </summary>
        private readonly BackendLazyLink<IBackendBuilding> _mainBuildingLink;
        /// <summary>
        /// Each list holds one value per main building level, with index 0 for level 1; lists may
        /// differ in length.
        /// </summary>
        private readonly List<decimal> _scavengeNormalRewardMultiplies;
        private readonly List<decimal> _scavengeHardRewardMultiplies;
        private readonly List<decimal> _scavengeNightmareRewardMultiplies;
        private readonly List<decimal> _scavengeNormalZombieMultiplies;
        private readonly List<decimal> _scavengeHardZombieMultiplies;
        private readonly List<decimal> _scavengeNightmareZombieMultiplies;
        private readonly List<int> _scavengeFirstChapters;
        private readonly List<int> _scavengeLastChapters;
        private readonly List<string> _scavengeBronzeGachas;
        private readonly List<string> _scavengeSilverGachas;
        private readonly List<string> _scavengeGoldGachas;
        private readonly List<int> _zombieDrops;

        public BackendMainBuildingRelationSettings(BackendData backendData)
        {
            var spreadsheet = SpreadsheetsHelper.LoadDictionariesSpreadsheet(FILE_LABEL_FOR_SPREADSHEET);
            var entries = SpreadsheetsHelper.GetEntry(spreadsheet, RESOURCE_LABEL_FOR_ENTRY);
            // Every list field below is read from this one dictionary by its label.
            var values = BackendHelpers.GetDictionarySafely(entries, "value");
            // Links to the main building within backendData.Buildings; the building itself is read
            // later, through Value, when a property is accessed.
            _mainBuildingLink = new BackendLazyLink<IBackendBuilding>(MAIN_BUILDING_ID, backendData.Buildings);
            _zombieDrops = BackendHelpers.GetIntsListSafely(values, RESOURCE_LABEL_FOR_ZOMBIE_DROPS);
            _scavengeNormalZombieMultiplies = BackendHelpers.GetDecimalsListSafely(values, RESOURCE_LABEL_FOR_SCAVENGE_NORMAL_ZOMBIE_MULTIPLIER);
            _scavengeHardZombieMultiplies = BackendHelpers.GetDecimalsListSafely(values, RESOURCE_LABEL_FOR_SCAVENGE_HARD_ZOMBIE_MULTIPLIER);
            _scavengeNightmareZombieMultiplies = BackendHelpers.GetDecimalsListSafely(values, RESOURCE_LABEL_FOR_SCAVENGE_NIGHTMARE_ZOMBIE_MULTIPLIER);
            _scavengeNormalRewardMultiplies = BackendHelpers.GetDecimalsListSafely(values, RESOURCE_LABEL_FOR_SCAVENGE_NORMAL_REWARD_MULTIPLIER);
            _scavengeHardRewardMultiplies = BackendHelpers.GetDecimalsListSafely(values, RESOURCE_LABEL_FOR_SCAVENGE_HARD_REWARD_MULTIPLIER);
            _scavengeNightmareRewardMultiplies = BackendHelpers.GetDecimalsListSafely(values, RESOURCE_LABEL_FOR_SCAVENGE_NIGHTMARE_REWARD_MULTIPLIER);
            _scavengeFirstChapters = BackendHelpers.GetIntsListSafely(values, RESOURCE_LABEL_FOR_SCAVENGE_FIRST_CHAPTER);
            _scavengeLastChapters = BackendHelpers.GetIntsListSafely(values, RESOURCE_LABEL_FOR_SCAVENGE_LAST_CHAPTER);
            _scavengeBronzeGachas = BackendHelpers.GetStringsListSafely(values, RESOURCE_LABLE_FOR_SCAVENGE_BRONZE_GACHA);
            _scavengeSilverGachas = BackendHelpers.GetStringsListSafely(values, RESOURCE_LABLE_FOR_SCAVENGE_SILVER_GACHA);
            _scavengeGoldGachas = BackendHelpers.GetStringsListSafely(values, RESOURCE_LABLE_FOR_SCAVENGE_GOLD_GACHA);
        }

        /// <summary>
        /// Every property recomputes its value on each access; none are cached.
        /// </summary>
        public decimal ScavengeNormalRewardMultiplier => ValueByMainBuildingLevel(_scavengeNormalRewardMultiplies);

        public decimal ScavengeHardRewardMultiplier => ValueByMainBuildingLevel(_scavengeHardRewardMultiplies);

        public decimal ScavengeNightmareRewardMultiplier => ValueByMainBuildingLevel(_scavengeNightmareRewardMultiplies);

        public decimal ScavengeNormalZombieHpMultiplier => ValueByMainBuildingLevel(_scavengeNormalZombieMultiplies);

        public decimal ScavengeHardZombieHpMultiplier => ValueByMainBuildingLevel(_scavengeHardZombieMultiplies);

        public decimal ScavengeNightmareZombieHpMultiplier => ValueByMainBuildingLevel(_scavengeNightmareZombieMultiplies);

        /// <summary>
        /// Chapter and drop values fall back to 0, and gacha ids fall back to null, when the
        /// building or the list is missing.
        /// </summary>
        public int ScavengeFirstChapter => ValueByMainBuildingLevel(_scavengeFirstChapters);

        public int ScavengeLastChapter => ValueByMainBuildingLevel(_scavengeLastChapters);

        public string ScavengeBronzeGachaId => ValueByMainBuildingLevel(_scavengeBronzeGachas);

        public string ScavengeSilverGachaId => ValueByMainBuildingLevel(_scavengeSilverGachas);

        public string ScavengeGoldGachaId => ValueByMainBuildingLevel(_scavengeGoldGachas);

        public int ZombieDropAmount => ValueByMainBuildingLevel(_zombieDrops);

        /// <summary>
        /// Picks the list element for the main building's level, clamping at both ends. For
        /// example, with a five-entry list, level 3 gives index 2; level 7 gives 6, which is
        /// clamped to 4, the last entry; level 0 gives -1, which is clamped to 0.
        /// </summary>
        private T ValueByMainBuildingLevel<T>(IList<T> valuesList)
        {
            // Returns default(T) instead of indexing when there is no building or no data. That
            // default is 0 for decimal and int and null for string, so callers cannot tell missing
            // data from a configured zero.
            if (_mainBuildingLink.Value == null || valuesList == null || valuesList.Count == 0)
            {
                return default (T);
            }

            // The clamp keeps the index within range, so levels beyond the list's length reuse its
            // last value instead of throwing.
            return valuesList[Mathf.Clamp(_mainBuildingLink.Value.Level.Number - 1, 0, valuesList.Count - 1)];
        }
    }
}
