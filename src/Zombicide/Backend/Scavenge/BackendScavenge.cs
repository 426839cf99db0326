/*
 * Tracks the scavenge mode state stored in the player profile: a current mission drawn at random
 * from the missions of scavenge chapters, and the chosen difficulty. State is read from the
 * profile's scavenge property at construction and on Initialize. After a change it is written back
 * through UpdateProperties, and a PropertyChanged event with an empty name follows. A difficulty
 * unlocks when the owned level of a configured building reaches that difficulty's threshold in a
 * settings resource. The same settings hold the price of a skip, which draws another mission; Buy
 * removes that price from the inventory first, then skips and returns the inventory changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Profiles;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.Backend.Scavenge
{
    public class BackendScavenge : IBackendScavenge, IBackendScavengeBuyable
    {
        #region Constants

        /// <summary>
        /// Also serves as the identifier passed in the buy TradeState.
        /// </summary>
        private const string ID = "scavenge";
        private const string PROFILE_KEY_FOR_SCAVENGE = "scavenge";
        private const string STATE_KEY_FOR_MISSION = "mission";
        private const string STATE_KEY_FOR_DIFFICULTY = "difficulty";
        private const string RESOURCE_LABEL_FOR_SETTINGS = "scavenge_settings";
        private const string SETTINGS_KEY_FOR_BUILDING = "building";
        private const string SETTINGS_KEY_FOR_REQUIRED_BUILDING_LEVELS = "required_building_levels";
        private const string SETTINGS_KEY_FOR_SKIP_PRICE = "skip_price";
        /// <summary>
        /// Used when the settings name no building.
        /// </summary>
        private const string DEFAULT_BUILDING = "bu_city_hall";
        private const string BUILDING_LEVEL_LABEL_FORMAT = "bl_{0}_{1}";
        /// <summary>
        /// Upper bound for probing the building level resources in GetBuildingLevel.
        /// </summary>
        private const int MAX_BUILDING_LEVEL = 100;

        #endregion

        #region Fields

        private readonly IBackendProfile profile;

        private readonly IBackendInventory inventory;

        private readonly IBackendChaptersCatalog chapters;

        /// <summary>
        /// May hold an id that is no longer among the scavenge missions; CurrentMission then draws
        /// a new one.
        /// </summary>
        private string currentMissionId;

        #endregion

        #region Constructors

        public BackendScavenge(IBackendProfile profile, IBackendInventory inventory, IBackendChaptersCatalog chapters)
        {
            this.profile = profile;
            this.inventory = inventory;
            this.chapters = chapters;
            // The default that stays in place when the stored difficulty is missing, unparsable or
            // undefined.
            this.Difficulty = ConstantsDifficulties.Difficulty.normal;
            this.ReadState();
        }

        #endregion

        #region IBackendScavenge

        public string Id
        {
            get { return ID; }
        }

        public IBackendScavengeBuyable Buyable
        {
            get { return this; }
        }

        public IBackendMission CurrentMission
        {
            get
            {
                // The getter has a side effect. When the stored id matches no mission, it draws
                // one at random and keeps its id in memory without saving; UpdateState does the
                // saving. It returns null when there are no scavenge missions.
                IBackendMission mission = this.GetMissions().FirstOrDefault(candidate => string.Equals(candidate.Id, this.currentMissionId));
                if (mission == null)
                {
                    mission = this.DrawMission(null);
                    this.currentMissionId = mission != null ? mission.Id : null;
                }
                return mission;
            }
        }

        public ConstantsDifficulties.Difficulty Difficulty { get; private set; }

        public int GetRequiredBuildingLevel(ConstantsDifficulties.Difficulty difficulty)
        {
            IDictionary<string, object> requiredLevels = BackendHelpers.GetDictionarySafely(this.Settings, SETTINGS_KEY_FOR_REQUIRED_BUILDING_LEVELS);
            // The threshold is looked up by the difficulty's name, and a missing entry gives 0,
            // meaning the difficulty is always open. Example: settings {"hard": 5} make hard need
            // building level 5 and leave normal at 0.
            return BackendHelpers.GetIntSafely(requiredLevels, difficulty.ToString()) ?? 0;
        }

        public bool IsDifficultyAvaliable(ConstantsDifficulties.Difficulty difficulty)
        {
            // Undefined is never available, and the DisabledMissionsProgressRestrictions parameter
            // skips the level check.
            return difficulty != ConstantsDifficulties.Difficulty.undefined
                && (Parameters.DisabledMissionsProgressRestrictions || this.GetBuildingLevel() >= this.GetRequiredBuildingLevel(difficulty));
        }

        public void SetDifficulty(ConstantsDifficulties.Difficulty difficulty)
        {
            // A locked difficulty is only logged, so the state stays unchanged.
            if (!this.IsDifficultyAvaliable(difficulty))
            {
                Debug.LogWarning(string.Format("[DB][Scavenge] Difficulty {0} is locked", difficulty));
                return;
            }
            // Choosing the current difficulty again triggers neither a save nor an event.
            if (difficulty == this.Difficulty)
            {
                return;
            }

            this.Difficulty = difficulty;
            // The new value is set in memory before saving. If the save fails, the value stays
            // changed, the error is logged and no event is raised.
            this.SaveState().Done(() => this.NotifyPropertyChanged(), e => Debug.LogError(string.Format("[DB][Scavenge] Saving of {0} failed with Error = {1}", this, e)));
        }

        public IPromise SkipMission()
        {
            IBackendMission current = this.CurrentMission;
            // The current mission is excluded, so a different one is drawn when at least two
            // exist; with only one mission the same one comes back.
            IBackendMission next = this.DrawMission(current);
            this.currentMissionId = next != null ? next.Id : null;
            // Save errors reach the caller, and the event is raised only after a successful save.
            return this.SaveState().Then(() => this.NotifyPropertyChanged());
        }

        public void UpdateState()
        {
            // Captured before reading CurrentMission, because that getter may replace the id.
            string previousMissionId = this.currentMissionId;
            IBackendMission mission = this.CurrentMission;
            // Saves only when a new mission was drawn; a null mission causes no save.
            if (mission != null && !string.Equals(previousMissionId, mission.Id))
            {
                this.SaveState().Done(() => this.NotifyPropertyChanged(), e => Debug.LogError(string.Format("[DB][Scavenge] Saving of {0} failed with Error = {1}", this, e)));
            }
        }

        #endregion

        #region IInitializable

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            // Rereads the profile state; the promise is rejected only when there is no profile.
            this.ReadState();
            return this.IsInitialized ? Promise.Resolved() : Promise.Rejected(new InvalidOperationException("Profile is not defined"));
        }

        #endregion

        #region IBuyable

        public IPromise<IBackendInventoryChanges> Buy(TradeMode mode = TradeMode.Regular)
        {
            Dictionary<string, uint> price = this.GetSkipPrice();
            // Buying needs a configured price and an Available buy state, which requires an
            // inventory and more than one mission.
            if (price == null || this.GetBuyState().Status != TradeStatus.Available)
            {
                return Promise<IBackendInventoryChanges>.Rejected(new InvalidOperationException("Skipping the scavenge mission is not available"));
            }

            IBackendInventoryChanges changes = null;
            // The price is removed before the skip. The returned promise resolves with the
            // removal's changes once the skip has saved, and it rejects if either step fails.
            return this.inventory.DirectModification.RemoveFromInventory(price)
                .Then(r =>
                {
                    changes = r;
                    return this.SkipMission();
                })
                .Then(() => Promise<IBackendInventoryChanges>.Resolved(changes));
        }

        public IPrice GetBuyPrice(TradeMode mode = TradeMode.Regular)
        {
            Dictionary<string, uint> price = this.GetSkipPrice();
            // Null when the settings configure no skip price.
            return price != null ? (IPrice)new BackendPrice(price) : null;
        }

        public TradePossibilityState GetBuyPossibilityState(TradeMode mode = TradeMode.Regular)
        {
            IPrice price = this.GetBuyPrice(mode);
            return price != null ? TradePossibilityState.FromBuyPrice(price) : TradePossibilityState.unavailable;
        }

        public TradeState GetBuyState()
        {
            // At least two missions are needed, since a skip with one mission would draw the same
            // mission again.
            bool isAvailable = this.inventory != null && this.GetSkipPrice() != null && this.GetMissions().Count() > 1;
            return new TradeState(isAvailable ? TradeStatus.Available : TradeStatus.Unavailable, this.Id);
        }

        #endregion

        #region Helpers

        private IDictionary<string, object> Settings
        {
            // Read from the inventory's catalog resource on every access; without an inventory,
            // null is passed to GetContentSafely.
            get { return BackendHelpers.GetContentSafely(this.inventory != null ? this.inventory.GetCatalogResource<BaseResource>(RESOURCE_LABEL_FOR_SETTINGS) : null); }
        }

        private Dictionary<string, uint> GetSkipPrice()
        {
            Price price = Price.FromDictionary(BackendHelpers.GetDictionarySafely(this.Settings, SETTINGS_KEY_FOR_SKIP_PRICE));
            // An empty price counts as no price, which makes skipping unavailable.
            return price != null && price.Count > 0 ? price : null;
        }

        private IEnumerable<IBackendMission> GetMissions()
        {
            return this.chapters != null
                ? this.chapters.GetChaptersOfType(ConstantsChapters.Group.scavenge).SelectMany(chapter => chapter.Missions).Where(mission => mission != null)
                : Enumerable.Empty<IBackendMission>();
        }

        private IBackendMission DrawMission(IBackendMission excluded)
        {
            IBackendMission[] missions = this.GetMissions().ToArray();
            // The exclusion compares references, and an empty remainder falls back to all
            // missions. UnityEngine.Random.Range with ints excludes the upper bound. Example:
            // missions [A, B, C] with B excluded leave [A, C], and the index is 0 or 1.
            IBackendMission[] candidates = missions.Where(mission => !ReferenceEquals(mission, excluded)).ToArray();
            if (candidates.Length == 0)
            {
                candidates = missions;
            }
            return candidates.Length > 0 ? candidates[UnityEngine.Random.Range(0, candidates.Length)] : null;
        }

        private int GetBuildingLevel()
        {
            if (this.inventory == null)
            {
                return 0;
            }

            string building = BackendHelpers.GetStringSafely(this.Settings, SETTINGS_KEY_FOR_BUILDING) ?? DEFAULT_BUILDING;
            string buildingName = BackendHelpers.GetResourceLabelWithOutPrefix(building, "_");
            int result = 0;
            // Probes levels 1, 2, … until a level resource is missing or 100 is reached. The
            // result is the highest level held in free, blocked or upgraded count. Example:
            // resources exist for levels 1–3 and the player holds levels 1 and 2, so the result is
            // 2; holding only level 3 would give 3.
            for (int level = 1; level <= MAX_BUILDING_LEVEL; level++)
            {
                string label = string.Format(BUILDING_LEVEL_LABEL_FORMAT, buildingName, level);
                if (this.inventory.GetCatalogResource<BaseResource>(label) == null)
                {
                    break;
                }
                if (this.inventory.GetCatalogItemCount(label, BackendInventoryItemCountType.Free | BackendInventoryItemCountType.Blocked | BackendInventoryItemCountType.Upgraded) > 0)
                {
                    result = level;
                }
            }
            return result;
        }

        private void ReadState()
        {
            if (this.profile == null)
            {
                this.IsInitialized = false;
                return;
            }

            // The stored value is normalized and read as a dictionary; anything else yields null,
            // so the mission id and difficulty keep their defaults.
            var state = Inventories.BackendInventoryNoPlaylive.Normalize(BackendHelpers.GetObjectSafely(this.profile.Properties, PROFILE_KEY_FOR_SCAVENGE)) as IDictionary<string, object>;
            this.currentMissionId = BackendHelpers.GetStringSafely(state, STATE_KEY_FOR_MISSION);
            ConstantsDifficulties.Difficulty difficulty;
            // The name is matched case-sensitively, and an undefined value is ignored.
            if (Enum.TryParse(BackendHelpers.GetStringSafely(state, STATE_KEY_FOR_DIFFICULTY), out difficulty) && difficulty != ConstantsDifficulties.Difficulty.undefined)
            {
                this.Difficulty = difficulty;
            }
            this.IsInitialized = true;
        }

        private IPromise SaveState()
        {
            if (this.profile == null)
            {
                return Promise.Rejected(new InvalidOperationException("Profile is not defined"));
            }

            // The difficulty is always written, while the mission id is written only when one is
            // set.
            var state = new Dictionary<string, object> { { STATE_KEY_FOR_DIFFICULTY, this.Difficulty.ToString() } };
            if (this.currentMissionId != null)
            {
                state[STATE_KEY_FOR_MISSION] = this.currentMissionId;
            }
            return this.profile.UpdateProperties(new Dictionary<string, object> { { PROFILE_KEY_FOR_SCAVENGE, state } });
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// An empty property name tells listeners that any property may have changed.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        public override string ToString()
        {
            // Gives "{scavenge}".
            return string.Format("{{{0}}}", this.Id);
        }
    }
}
