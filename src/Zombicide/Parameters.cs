/*
 * Holds a process-wide key/value store of runtime parameters and exposes typed flags and override
 * dictionaries read from it. Updates go through UpdatedParameters, which logs each new value as
 * JSON, merges the whole batch into the store and only then raises PropertyChanged once per key,
 * so a listener reacting to one key already sees every value from the same batch. Every typed
 * getter reads through Values. Each override dictionary is returned only while its matching
 * override_* flag reads true, and is null otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend;

namespace Selrolor.Zombicide {
    public static class Parameters {
        /// <summary>
        /// Backing store read by every getter and written by UpdatedParameters; Values hands out
        /// this same instance, so callers can also change it directly without raising
        /// PropertyChanged.
        /// </summary>
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private static bool isInitialized;

        /// <summary>
        /// Runs Initialize on first access; Initialize only sets the flag, so the store stays empty
        /// until UpdatedParameters fills it.
        /// </summary>
        public static IDictionary<string, object> Values {
            get {
                if (!isInitialized) {
                    Initialize();
                }
                return values;
            }
        }

        private static void Initialize() {
            if (isInitialized) {
                return;
            }
            isInitialized = true;
        }

        /// <summary>
        /// Wraps one key/value pair in a new dictionary so a single change takes the same log,
        /// store and notify path as a batch.
        /// </summary>
        public static void UpdatedParameters(string parameter, object value) {
            UpdatedParameters(new Dictionary<string, object>() { { parameter, value } });
        }

        /// <summary>
        ///  Обновление параметров.
        /// </summary>
        /// <param name="parametersValues">Параметры обновленные</param>
        public static void UpdatedParameters(IDictionary<string, object> parametersValues) {

            // A null or empty batch is ignored entirely: nothing is logged, stored or announced.
            if (parametersValues == null) {
                return;
            }
            if (parametersValues.Count == 0) {
                return;
            }
            if (!isInitialized) {
                Initialize();
            }
            UnityEngine.Debug.LogWarning("[Parameters] Parameters updated");

            // If one value fails to serialize, the error is logged and the loop goes on; that
            // value is still stored below.
            foreach (var param in parametersValues) {
                try {
                    UnityEngine.Debug.LogWarning(string.Format("  - {0} = {1}", param.Key, MiniJSON.Json.Serialize(param.Value)));
                } catch (Exception err) {
                    UnityEngine.Debug.LogError(string.Format("  - {0} : {1}", param.Key, err));
                }
            }
            foreach (var param in parametersValues) {
                values[param.Key] = param.Value;
            }
            /// Уведомляем всех, что изменились параметры, таким образом можно прослушивать какие-то параметры, если их нужно обновить
            foreach (var param in parametersValues) {
                // Listeners receive the raw key, for example override_team, as PropertyName, not
                // the C# property name such as OverrideTeam.
                NotifyPropertyChanged(param.Key);
            }
        }

        #region NOTIFY DATA CHANGED

        public static event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised with a null sender because the class is static, so handlers must not rely on
        /// sender.
        /// </summary>
        private static void NotifyPropertyChanged(string propertyName = "") {
            if (PropertyChanged != null) {
                PropertyChanged(null, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region MASAGES CHARACTERS

        /// <summary>
        /// Two-level lookup: characters_progress holds one dictionary per character id. Example:
        /// with override_characters_progress true and characters_progress = { c1: {...} }, passing
        /// c1 returns that inner dictionary; with the flag off it returns null regardless.
        /// </summary>
        public static IDictionary<string, object> GetCharacterProgress(string characterId) {
            return OverrideCharactersProgress ? BackendHelpers.GetDictionarySafely(BackendHelpers.GetDictionarySafely(Values, "characters_progress"), characterId) : null;
        }

        public static bool OverrideCharactersProgress {
            get {
                var parameter = BackendHelpers.GetBoolSafely(Values, "override_characters_progress");
                // Comparing with true makes a missing entry, or any result other than true, read
                // as false.
                return parameter == true;
            }
            set {
                // Setting goes through UpdatedParameters, so the change is logged and raises
                // PropertyChanged for override_characters_progress like any other update.
                UpdatedParameters("override_characters_progress", value);
            }
        }
        #endregion

        #region AUTOSAVE GAME

        /// <summary>
        /// No setter, so this flag changes only through UpdatedParameters or direct writes to
        /// Values.
        /// </summary>
        public static bool DropAutoSave {
            get {
                var parameter = BackendHelpers.GetBoolSafely(Values, "drop_autosave");
                return parameter == true;
            }
        }

        #endregion

        #region MESSAGES MISSIONS

        public static bool DisabledMissionsProgressRestrictions {
            get {
                var parameter = BackendHelpers.GetBoolSafely(Values, "disable_missions_progress_restrictions");
                return parameter == true;
            }
            set {
                UpdatedParameters("disable_missions_progress_restrictions", value);
            }
        }
        public static bool OverrideMissionSettings {
            get {
                var parameter = BackendHelpers.GetBoolSafely(Values, "override_mission_settings");
                return parameter == true;
            }
        }

        /// <summary>
        /// Null unless override_mission_settings reads true, even when a mission_settings entry
        /// exists in the store.
        /// </summary>
        public static IDictionary<string, object> MissionSettings {
            get {
                return OverrideMissionSettings ? BackendHelpers.GetDictionarySafely(Values, "mission_settings") : null;
            }
        }

        #endregion

        #region MESSAGES REQUIREMENTS

        public static bool DisabledRequirementSatisfaction {
            get {
                var parameter = BackendHelpers.GetBoolSafely(Values, "disable_requirement_satisfaction");
                return parameter == true;
            }
            set {
                UpdatedParameters("disable_requirement_satisfaction", value);
            }
        }

        #endregion

        #region MESSAGES TEAM

        public static bool OverrideTeam {
            get {
                var parameter = BackendHelpers.GetBoolSafely(Values, "override_team");
                return parameter == true;
            }
        }

        /// <summary>
        /// Same gating as MissionSettings: null unless override_team reads true.
        /// </summary>
        public static IDictionary<string, object> Team {
            get {
                return OverrideTeam ? BackendHelpers.GetDictionarySafely(Values, "team") : null;
            }
        }

        #endregion

        #region OTHER PARAMETERS

        public static bool DisabledTutorial {
            get {
                var parameter = BackendHelpers.GetBoolSafely(Values, "disable_tutorial");
                return parameter == true;
            }
            set {
                UpdatedParameters("disable_tutorial", value);
            }
        }
        #endregion

    }
}
