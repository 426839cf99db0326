/*
 * Builds one mission's in-game settings from the "settings" dictionary in a backend resource's
 * properties. Global parameters can also supply an override dictionary. When overriding is
 * switched on and that dictionary has a key, the override value wins over the mission's own value;
 * otherwise the mission's value is used. Missing or unreadable values fall back to fixed defaults.
 * Everything is read once in the constructor and then exposed as read-only properties, except the
 * spawn deck, which is looked up in the backend data the first time it is read.
 */
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Missions
{
    public class BackendMissionIngameSettings : IBackendMissionIngameSettings
    {
        /// <summary>
        /// Holds only the spawn deck id until first access. It is the empty link when no id was
        /// found, so reading SpawnDeck never has to check for a null link.
        /// </summary>
        private readonly BackendLazyLink<ISpawnDeck> spawnDeckLink;

        const string PROPERTY_KEY_FOR_SETTINGS = "settings";
        const string PROPERTY_KEY_FOR_CHARACTERS_COUNT = "characters_count";
        const string PROPERTY_KEY_FOR_LEVEL = "level";
        const string PROPERTY_KEY_FOR_SPAWN_DECK = "spawn_dec";
        const string PROPERTY_KEY_FOR_ZOMBIES_MULTIPLIER = "zombies_multiplier";
        const string PROPERTY_KEY_FOR_FLEE = "flee";
        const string PROPERTY_KEY_FOR_HEALTH = "health";
        const string PROPERTY_KEY_FOR_OJECTIVE_BAR = "objective_bar";
        const string PROPERTY_KEY_FOR_RESULT_SCREEN = "result";
        const string PROPERTY_KEY_FOR_MAKE_NOISE = "make_noise";
        const string PROPERTY_KEY_FOR_SEARCH = "search";
        const string PROPERTY_KEY_FOR_OPEN_DOOR = "open_door";
        const string PROPERTY_KEY_FOR_COMBAT = "combat";
        const string PROPERTY_KEY_FOR_MOVE = "move";
        const string PROPERTY_KEY_FOR_LVL_YELLOW = "lvl_yellow";
        const string PROPERTY_KEY_FOR_LVL_ORANGE = "lvl_orange";
        const string PROPERTY_KEY_FOR_LVL_RED = "lvl_red";


        public BackendMissionIngameSettings(BaseResource source, BackendData backendData)
        {
            // The mission's own settings; every value below without an override is read from here.
            var settingsDictionary = BackendHelpers.GetDictionarySafely(source.Properties, PROPERTY_KEY_FOR_SETTINGS);

            // The override flag and dictionary are read once here. Changing the global parameters
            // later has no effect on an instance that already exists.
            var overrideMissionSetting = Parameters.OverrideMissionSettings;
            // The dictionary is null when overriding is off. Each expression below tests
            // overrideMissionSetting first with a short-circuiting &&, so ContainsKey is never
            // called on the null dictionary.
            var missionSettingsOverridersDictionary = Parameters.OverrideMissionSettings ? Parameters.MissionSettings : null;

			// CharactersCount and Level never take overrides. The count defaults to 0 when it is
			// missing or unreadable, and Level is left as whatever the helper returns, which may
			// be null.
			CharactersCount = BackendHelpers.GetIntSafely(settingsDictionary, PROPERTY_KEY_FOR_CHARACTERS_COUNT) ?? 0;
			Level = BackendHelpers.GetStringSafely(settingsDictionary, PROPERTY_KEY_FOR_LEVEL);
			// The override is chosen by key presence, not by value. If the override dictionary
			// holds the key but its value reads as null, spawnDeckID is null even when the mission
			// defines a deck.
			var spawnDeckID = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_SPAWN_DECK) ? BackendHelpers.GetStringSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_SPAWN_DECK) : BackendHelpers.GetStringSafely(settingsDictionary, PROPERTY_KEY_FOR_SPAWN_DECK);
            // A null id gives the empty link. Otherwise the id is resolved against
            // backendData.SpawnDecks only when SpawnDeck is read.
            spawnDeckLink = spawnDeckID != null ? new BackendLazyLink<ISpawnDeck>(spawnDeckID, backendData.SpawnDecks) : BackendLazyLink<ISpawnDeck>.empty;

            // Each later setting uses the same rule: an override key wins, otherwise the mission
            // value, then a default. For example, with overriding on and an override value of 2,
            // the multiplier is 2. If overriding is on but the key is absent and the mission has
            // none, it is 1. If the override key exists but is unreadable, it is also 1, and the
            // mission's value is ignored.
            ZombiesMultiplier = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_ZOMBIES_MULTIPLIER) ? BackendHelpers.GetDecimalSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_ZOMBIES_MULTIPLIER) ?? 1 : BackendHelpers.GetDecimalSafely(settingsDictionary, PROPERTY_KEY_FOR_ZOMBIES_MULTIPLIER) ?? 1;
			// Every flag and permission below defaults to true, so a mission with no settings
			// enables all of them.
			FleeEnabled = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_FLEE) ? (BackendHelpers.GetBoolSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_FLEE) ?? true) : (BackendHelpers.GetBoolSafely(settingsDictionary, PROPERTY_KEY_FOR_FLEE) ?? true);
			HealthPointsEnabled = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_HEALTH) ? (BackendHelpers.GetBoolSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_HEALTH) ?? true) : (BackendHelpers.GetBoolSafely(settingsDictionary, PROPERTY_KEY_FOR_HEALTH) ?? true);
			ObjectiveBarEnabled = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_OJECTIVE_BAR) ? (BackendHelpers.GetBoolSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_OJECTIVE_BAR) ?? true) : (BackendHelpers.GetBoolSafely(settingsDictionary, PROPERTY_KEY_FOR_OJECTIVE_BAR) ?? true);
			ResultEnabled = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_RESULT_SCREEN) ? (BackendHelpers.GetBoolSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_RESULT_SCREEN) ?? true) : (BackendHelpers.GetBoolSafely(settingsDictionary, PROPERTY_KEY_FOR_RESULT_SCREEN) ?? true);
			MakeNoiseAllowed = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_MAKE_NOISE) ? (BackendHelpers.GetBoolSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_MAKE_NOISE) ?? true) : (BackendHelpers.GetBoolSafely(settingsDictionary, PROPERTY_KEY_FOR_MAKE_NOISE) ?? true);
			SearchAllowed = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_SEARCH) ? (BackendHelpers.GetBoolSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_SEARCH) ?? true) : (BackendHelpers.GetBoolSafely(settingsDictionary, PROPERTY_KEY_FOR_SEARCH) ?? true);
			OpenDoorAllowed = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_OPEN_DOOR) ? (BackendHelpers.GetBoolSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_OPEN_DOOR) ?? true) : (BackendHelpers.GetBoolSafely(settingsDictionary, PROPERTY_KEY_FOR_OPEN_DOOR) ?? true);
			CombatAllowed = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_COMBAT) ? (BackendHelpers.GetBoolSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_COMBAT) ?? true) : (BackendHelpers.GetBoolSafely(settingsDictionary, PROPERTY_KEY_FOR_COMBAT) ?? true);
			MoveAllowed = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_MOVE) ? (BackendHelpers.GetBoolSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_MOVE) ?? true) : (BackendHelpers.GetBoolSafely(settingsDictionary, PROPERTY_KEY_FOR_MOVE) ?? true);
			// The three level thresholds default to -2 when they are missing or unreadable, and
			// they follow the same override rule.
			LvlYellow = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_LVL_YELLOW) ? (BackendHelpers.GetIntSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_LVL_YELLOW) ?? -2) : (BackendHelpers.GetIntSafely(settingsDictionary, PROPERTY_KEY_FOR_LVL_YELLOW) ?? -2);
			LvlOrange = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_LVL_ORANGE) ? (BackendHelpers.GetIntSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_LVL_ORANGE) ?? -2) : (BackendHelpers.GetIntSafely(settingsDictionary, PROPERTY_KEY_FOR_LVL_ORANGE) ?? -2);
			LvlRed = overrideMissionSetting && missionSettingsOverridersDictionary.ContainsKey(PROPERTY_KEY_FOR_LVL_RED) ? (BackendHelpers.GetIntSafely(missionSettingsOverridersDictionary, PROPERTY_KEY_FOR_LVL_RED) ?? -2) : (BackendHelpers.GetIntSafely(settingsDictionary, PROPERTY_KEY_FOR_LVL_RED) ?? -2);
        }

        #region IGameLevelSettings

        public int CharactersCount { get; private set; }
        public string Level { get; private set; }
        /// <summary>
        /// Resolved through the lazy link on each read, which avoids a lookup in backendData during
        /// construction.
        /// </summary>
        public ISpawnDeck SpawnDeck { get { return spawnDeckLink.Value; } }
        public decimal ZombiesMultiplier { get; private set; }
        public bool FleeEnabled { get; private set; }
        public bool HealthPointsEnabled { get; private set; }
        public bool ObjectiveBarEnabled { get; private set; }
        public bool ResultEnabled { get; private set; }
        public bool MakeNoiseAllowed { get; private set; }
        public bool SearchAllowed { get; private set; }
        public bool OpenDoorAllowed { get; private set; }
        public bool CombatAllowed { get; private set; }
        public bool MoveAllowed { get; private set; }
        public int LvlYellow { get; private set; }
        public int LvlOrange { get; private set; }
        public int LvlRed { get; private set; }

        #endregion
    }
}
