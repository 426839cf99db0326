/*
 * A mission whose passed state comes from the inventory's achievements, and which runs a
 * multi-step "mission pass" over a copy of its reward cards. Beginning a pass adds the settings'
 * items and any unclaimed achievement rewards to the inventory, completes the achievement, and
 * then writes a pass-state dictionary to local storage. Opening rewards draws from the next card,
 * adds the result and records the opening. Ending runs an overridable action and then deletes the
 * stored state. The passState field mirrors the stored entry and is swapped only after a save
 * succeeds, and the queued operations go through BackendMission.PromisesQueue. A promotion
 * callback can raise the openings allowance mid-pass.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Backend.Inventories.Gachas;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Missions
{
    // The pass under way is kept in the local storage so that it survives a restart.
    public class BackendMissionStory : BackendEntity, IBackendMission
    {
        #region Constants

        protected const string PROPERTY_KEY_FOR_ACHIEVEMENT_REWARD = "achievement_reward";

        /// <summary>
        /// Keys read from the mission's backend Properties: the reward card list, a fixed openings
        /// count, the catalog label for the promotion item, and a zombie drop override.
        /// </summary>
        private const string PROPERTY_KEY_FOR_PASS_REWARDS = "pass_rewards";
        private const string PROPERTY_KEY_FOR_PASS_OPENINGS = "pass_openings";
        private const string PROPERTY_KEY_FOR_PASS_PROMOTION = "pass_promotion";
        private const string PROPERTY_KEY_FOR_ZOMBIE_DROP = "zombie_drop";
        private const string REWARD_KEY_FOR_RARITY = "rarity";

        /// <summary>
        /// Local-storage keys, each formatted with the mission Id so that every mission gets its
        /// own entry.
        /// </summary>
        private const string STORAGE_KEY_FORMAT_FOR_PASS = "mission_pass/{0}";
        private const string STORAGE_KEY_FORMAT_FOR_PERFECT = "mission_perfect/{0}";
        /// <summary>
        /// Keys inside the stored pass-state dictionary that CreatePassState builds and later steps
        /// read or replace.
        /// </summary>
        private const string STATE_KEY_FOR_SETTINGS = "settings";
        private const string STATE_KEY_FOR_BEGUN = "begun";
        private const string STATE_KEY_FOR_REWARDS = "rewards";
        private const string STATE_KEY_FOR_OPENINGS_COUNT = "openings_count";
        private const string STATE_KEY_FOR_OPENINGS = "openings";
        private const string STATE_KEY_FOR_MUTABLE_ITEM = "mutable_item";

        #endregion

        #region Fields

        protected readonly BackendData backendData;

        protected readonly IBackendInventory inventory;

        /// <summary>
        /// This class only clears it, when achievement rewards are computed for a pass; it is
        /// protected so derived classes can use it.
        /// </summary>
        protected readonly List<string> gachasIds = new List<string>();

        /// <summary>
        /// Built lazily by MissionPassRewardsPromotion and kept once it has been built.
        /// </summary>
        private IBackendMissionPassRewardsPromotion missionPassRewardsPromotion;

        /// <summary>
        /// In-memory copy of the stored pass state; null means no pass is under way. It is only
        /// ever replaced in SavePassState, after storage confirms the write.
        /// </summary>
        private Dictionary<string, object> passState;

        /// <summary>
        /// State handed to the specialized end action. It is rebuilt on construction from the
        /// stored "begun" flag and cleared whenever the pass state is removed.
        /// </summary>
        private BeginMissionPassTransactionState beginState;

        #endregion

        #region Constructors

        public BackendMissionStory(BaseResource source, IBackendMissionsCatalog parent, IBackendInventory inventory, BackendData backendData)
            : base(source)
        {
            this.Parent = parent;
            this.inventory = inventory;
            this.backendData = backendData;
            this.StaticInfo = new BackendMissionStaticInfo(source, parent, backendData);

            // Restores a pass left in local storage. If the stored value is missing or doesn't
            // normalize to a Dictionary, the `as` cast yields null and the mission starts with no
            // active pass.
            this.passState = Inventories.BackendInventoryNoPlaylive.Normalize(BackendHelpers.GetObjectSafely(this.StorageProperties, this.PassStorageKey)) as Dictionary<string, object>;
            if (this.passState != null)
            {
                // A stored state without a "begun" entry is treated as begun.
                this.beginState = new BeginMissionPassTransactionState { isTransactionBegun = BackendHelpers.GetBoolSafely(this.passState, STATE_KEY_FOR_BEGUN) ?? true };
            }
        }

        #endregion

        #region Properties

        public IBackendMissionsCatalog Parent { get; private set; }

        public IBackendMissionStaticInfo StaticInfo { get; private set; }

        public bool IsMissionPassed
        {
            // Passed means the inventory achievement with this mission's Id is achieved; with no
            // inventory, a default achievement state is used.
            get { return this.GetAchivementState().IsAchieved; }
        }

        public bool IsMissionPassedPerfectly
        {
            // Read from local storage, not from the achievement; a missing entry or missing
            // storage reads as false.
            get { return BackendHelpers.GetBoolSafely(this.StorageProperties, string.Format(STORAGE_KEY_FORMAT_FOR_PERFECT, this.Id)) ?? false; }
        }

        public bool IsMissionPassTransactionActive
        {
            get { return this.passState != null; }
        }

        public IBackendMissionPassRewardsPromotion MissionPassRewardsPromotion
        {
            get
            {
                // If the label, catalog or catalog item is missing, the field stays null and the
                // lookup is retried on the next get.
                if (this.missionPassRewardsPromotion == null)
                {
                    string label = BackendHelpers.GetStringSafely(this.Properties, PROPERTY_KEY_FOR_PASS_PROMOTION);
                    var catalog = this.inventory != null ? this.inventory.Catalog as IDictionary<string, IBackendInventoryCatalogItem> : null;
                    IBackendInventoryCatalogItem item = label != null ? BackendHelpers.GetValueSafely(catalog, label) : null;
                    if (item != null)
                    {
                        // PromoteMissionPass is passed as the callback, so using the promotion
                        // modifies the inventory and adds one opening to the current pass.
                        this.missionPassRewardsPromotion = new BackendMissionPassRewardsPromotionStoryScavenge(item, this, this.inventory, this.PromoteMissionPass);
                    }
                }
                return this.missionPassRewardsPromotion;
            }
        }

        private IBackendKeyValueStorageGeneric Storage
        {
            // Null when backendData or its Storages are missing; every writer checks this before
            // saving.
            get { return this.backendData != null && this.backendData.Storages != null ? this.backendData.Storages.LocalStorage : null; }
        }

        private IDictionary<string, object> StorageProperties
        {
            get { return this.Storage != null ? this.Storage.Properties : null; }
        }

        private string PassStorageKey
        {
            // For example, a mission with Id "m1" stores its pass under "mission_pass/m1".
            get { return string.Format(STORAGE_KEY_FORMAT_FOR_PASS, this.Id); }
        }

        #endregion

        #region Mission

        public void SetPassedPerfectly(bool value)
        {
            // Skipping an unchanged value avoids a redundant storage write and a change
            // notification.
            if (this.Storage == null || value == this.IsMissionPassedPerfectly)
            {
                return;
            }

            // A failed save is only logged, and listeners are notified only when the write
            // succeeds.
            this.Storage.UpdateProperties(new Dictionary<string, object> { { string.Format(STORAGE_KEY_FORMAT_FOR_PERFECT, this.Id), value } })
                .Done(() => this.NotifyPropertyChanged(), e => UnityEngine.Debug.LogError(string.Format("[DB][Missions] Saving of {0} failed with Error = {1}", this, e)));
        }

        /// <summary>
        /// Clears the stored pass first, then resets achievement progress. A rejection from either
        /// step reaches the final Reject handler, so the progress reset never runs if the pass
        /// state can't be removed.
        /// </summary>
        public IPromise<IBackendUpdateAchievementProgressTransaction> ResetMission()
        {
            if (this.inventory == null)
            {
                return Promise<IBackendUpdateAchievementProgressTransaction>.Rejected(new InvalidOperationException("Inventory is not defined"));
            }

            var result = new Promise<IBackendUpdateAchievementProgressTransaction>();
            this.SavePassState(null)
                .Then(() => this.inventory.Achievements.ResetAchievementProgress(this.Id))
                .Then(r =>
                {
                    this.NotifyPropertyChanged();
                    result.Resolve(r);
                }, result.Reject);
            return result;
        }

        public IPromise<IBackendUpdateAchievementProgressTransaction> CompleteMission()
        {
            if (this.inventory == null)
            {
                return Promise<IBackendUpdateAchievementProgressTransaction>.Rejected(new InvalidOperationException("Inventory is not defined"));
            }

            // Any rejection from completing the achievement passes straight to the caller without
            // a notification.
            return this.inventory.Achievements.CompleteAchievementProgress(this.Id).Then(r =>
            {
                this.NotifyPropertyChanged();
                return Promise<IBackendUpdateAchievementProgressTransaction>.Resolved(r);
            });
        }

        public IList<BackendItemCount<ICurrency>> GetRewards()
        {
            // Rewards whose labels are not known currencies are dropped by ToCurrencies.
            return this.ToCurrencies(this.inventory != null ? this.inventory.Achievements.GetAchievementRewards(this.Id) : null);
        }

        public IList<BackendItemCount<ICurrency>> GetMissionPassImmediateRewards()
        {
            // Shows what BeginMissionPassTransaction would grant from the achievement: empty once
            // the mission is passed. As a side effect, this clears gachasIds.
            return this.ToCurrencies(this.CreateMissionPassTransactionGetAchievementRewards());
        }

        public int GetZombieDropAmount()
        {
            // A per-mission property overrides the main-building setting, and the value falls back
            // to 0 when neither exists.
            int? zombieDrop = BackendHelpers.GetIntSafely(this.Properties, PROPERTY_KEY_FOR_ZOMBIE_DROP);
            if (zombieDrop.HasValue)
            {
                return zombieDrop.Value;
            }
            return this.backendData != null && this.backendData.MainBuildingRelationSettings != null ? this.backendData.MainBuildingRelationSettings.ZombieDropAmount : 0;
        }

        #endregion

        #region Mission pass

        public IPromise BeginMissionPassTransaction(IBackendMissionPassSettings settings)
        {
            // The checks below run inside the queued callback, so they see the state at the time
            // it runs, not at call time.
            return BackendMission.PromisesQueue.Enqueue(() =>
            {
                if (this.IsMissionPassTransactionActive)
                {
                    return Promise.Rejected(new InvalidOperationException(string.Format("Mission pass of {0} is already under way", this)));
                }
                if (this.inventory == null)
                {
                    return Promise.Rejected(new InvalidOperationException("Inventory is not defined"));
                }

                // Rewards are read before the achievement is completed. Once it is completed,
                // IsMissionPassed is true and CreateMissionPassTransactionGetAchievementRewards
                // would return an empty list.
                var transactionState = new BeginMissionPassTransactionState { isTransactionBegun = true };
                var items = GetAddedItems(settings);
                IList<AddedValue> rewards = this.CreateMissionPassTransactionGetAchievementRewards();
                if (rewards != null)
                {
                    // Achievement rewards are merged into the settings' items so there is a single
                    // inventory add; for example, settings gold 5 plus a reward of gold 10 gives
                    // gold 15.
                    foreach (AddedValue reward in rewards.Where(reward => reward != null && reward.Quantity > 0))
                    {
                        uint count;
                        // When the label is absent, TryGetValue leaves count at 0, so the first
                        // occurrence is simply stored.
                        items.TryGetValue(reward.ItemLabel, out count);
                        items[reward.ItemLabel] = count + reward.Quantity;
                    }
                }

                // The order is: add the items, complete the achievement, then record beginState
                // and save the new pass state. If an earlier step rejects, the later ones are
                // skipped.
                return this.inventory.DirectModification.AddToInventory(items)
                    .Then(r => this.BeginMissionPassTransactionUpdateAchievement(transactionState))
                    .Then(() =>
                    {
                        this.beginState = transactionState;
                        return this.SavePassState(this.CreatePassState(settings, transactionState));
                    });
            }, true);
        }

        public IPromise OpenNextMissionPassReward()
        {
            return BackendMission.PromisesQueue.Enqueue(() =>
            {
                BackendMissionPassTransactionState state = this.GetMissionPassTransactionState();
                if (!state.IsTransactionActive)
                {
                    return Promise.Rejected(new InvalidOperationException(string.Format("Mission pass of {0} is not under way", this)));
                }
                // RemainAvailableOpeningsCount is already capped by RemainRewardsCount, so both
                // must be positive for a card to be left and an opening to be allowed.
                if (state.RemainAvailableOpeningsCount <= 0 || state.RemainRewardsCount <= 0)
                {
                    return Promise.Rejected(new InvalidOperationException(string.Format("No reward of {0} can be opened", this)));
                }

                IList<IDictionary<string, object>> rewards = BackendHelpers.GetDictionariesListSafely(this.passState, STATE_KEY_FOR_REWARDS);
                // Openings are appended in card order, so the next unopened card sits at the index
                // equal to the number of openings; for example, 3 cards with 1 opened gives index
                // 1. The check above keeps this index in range.
                IDictionary<string, object> card = rewards[state.RewardsOpenings.Count];
                AddedValue reward = BackendGachasService.DrawReward(BackendHelpers.GetPackageItemsSafely(card));

                // A null or zero-quantity draw adds nothing, but it still records an empty opening
                // below, which uses up one opening.
                IPromise<IBackendInventoryChanges> adding = reward != null && reward.Quantity > 0
                    ? this.inventory.DirectModification.AddToInventory(reward.ItemLabel, reward.Quantity).Then(Promise<IBackendInventoryChanges>.Resolved)
                    : Promise<IBackendInventoryChanges>.Resolved(null);

                // Inventory changes are turned into weapon instances so the opening can point at
                // the specific weapon that was granted.
                return adding
                    .Then(changes => changes != null && this.backendData != null && this.backendData.Weapons != null
                        ? this.backendData.Weapons.GetWeaponsFromInventoryOperation(changes)
                        : Promise<ICollection<IWeapon>>.Resolved(new IWeapon[0]))
                    .Then(weapons =>
                    {
                        var opening = reward != null ? (Dictionary<string, object>)reward.ToDictionary() : new Dictionary<string, object>();
                        IWeapon weapon = weapons.FirstOrDefault();
                        if (weapon != null)
                        {
                            // Only the first weapon's Id is kept; GetOpeningReward later prefers
                            // it over the currency label.
                            opening[STATE_KEY_FOR_MUTABLE_ITEM] = weapon.Id;
                        }

                        // A clone is edited so that this.passState stays as it was if the save
                        // fails; SavePassState swaps it in only on success.
                        var passState = (Dictionary<string, object>)BackendInventory.CloneObject(this.passState);
                        var openings = BackendHelpers.GetListSafely(passState, STATE_KEY_FOR_OPENINGS) ?? new List<object>();
                        openings.Add(opening);
                        passState[STATE_KEY_FOR_OPENINGS] = openings;
                        return this.SavePassState(passState);
                    });
            }, true);
        }

        public IPromise EndMissionPassTransaction()
        {
            return BackendMission.PromisesQueue.Enqueue(() =>
            {
                if (!this.IsMissionPassTransactionActive)
                {
                    return Promise.Rejected(new InvalidOperationException(string.Format("Mission pass of {0} is not under way", this)));
                }

                // Falls back to a begun state when beginState is missing, matching the
                // constructor's default.
                BeginMissionPassTransactionState transactionState = this.beginState ?? new BeginMissionPassTransactionState { isTransactionBegun = true };
                // Settings are rebuilt from the dictionary saved at begin time, not passed in by
                // the caller.
                var settings = new BackendMissionPassSettings(BackendHelpers.GetDictionarySafely(this.passState, STATE_KEY_FOR_SETTINGS));
                // The stored pass is deleted only after the specialized action resolves, so a
                // rejected action leaves the pass active.
                return this.EndMissionPassTransactionSpecializedAction(transactionState, settings)
                    .Then(() => this.SavePassState(null));
            }, true);
        }

        /// <summary>
        /// Neither reads nor writes the pass state: it adds the settings' items without achievement
        /// rewards and runs the end action with a not-begun state.
        /// </summary>
        public IPromise FailMissionPass(IBackendMissionPassSettings settings)
        {
            return BackendMission.PromisesQueue.Enqueue(() =>
            {
                if (this.inventory == null)
                {
                    return Promise.Rejected(new InvalidOperationException("Inventory is not defined"));
                }

                return this.inventory.DirectModification.AddToInventory(GetAddedItems(settings))
                    .Then(r => this.EndMissionPassTransactionSpecializedAction(new BeginMissionPassTransactionState { isTransactionBegun = false }, settings))
                    .Then(() => this.NotifyPropertyChanged());
            }, true);
        }

        public IPromise RepeatMissionPass(IBackendMissionPassSettings settings)
        {
            // The active check happens at call time; the end and the begin are each queued
            // separately.
            IPromise ending = this.IsMissionPassTransactionActive ? this.EndMissionPassTransaction() : Promise.Resolved();
            return ending.Then(() => this.BeginMissionPassTransaction(settings));
        }

        public IPromise ResumeMissionPassTransaction()
        {
            // Only reports whether a pass is active; it changes nothing.
            return this.IsMissionPassTransactionActive
                ? Promise.Resolved()
                : Promise.Rejected(new InvalidOperationException(string.Format("Mission pass of {0} is not under way", this)));
        }

        /// <summary>
        /// Builds a snapshot from passState. Without a pass, it returns empty lists and default
        /// flags and counts.
        /// </summary>
        public BackendMissionPassTransactionState GetMissionPassTransactionState()
        {
            var result = new BackendMissionPassTransactionState
            {
                RewardsOpenings = new List<BackendMissionPassTransactionStateOpeningItem>(),
                RewardsRarities = new List<BackendMissionPassTransactionStateRarityItem>()
            };
            if (this.passState == null)
            {
                return result;
            }

            IList<IDictionary<string, object>> rewards = BackendHelpers.GetDictionariesListSafely(this.passState, STATE_KEY_FOR_REWARDS) ?? new List<IDictionary<string, object>>();
            for (int i = 0; i < rewards.Count; i++)
            {
                // The rarity at each index describes the reward card at that order.
                result.RewardsRarities.Add(new BackendMissionPassTransactionStateRarityItem
                {
                    Order = i,
                    Rarity = this.GetRarity(BackendHelpers.GetStringSafely(rewards[i], REWARD_KEY_FOR_RARITY))
                });
            }

            IList<IDictionary<string, object>> openings = BackendHelpers.GetDictionariesListSafely(this.passState, STATE_KEY_FOR_OPENINGS) ?? new List<IDictionary<string, object>>();
            for (int i = 0; i < openings.Count; i++)
            {
                result.RewardsOpenings.Add(new BackendMissionPassTransactionStateOpeningItem
                {
                    IsPending = false,
                    RarityItem = i < result.RewardsRarities.Count ? result.RewardsRarities[i] : default(BackendMissionPassTransactionStateRarityItem),
                    Reward = this.GetOpeningReward(openings[i])
                });
            }

            int openingsCount = BackendHelpers.GetIntSafely(this.passState, STATE_KEY_FOR_OPENINGS_COUNT) ?? 0;
            result.IsTransactionActive = true;
            result.IsRewardPending = false;
            result.TotalRewardsCount = rewards.Count;
            result.RewardsMaxCount = rewards.Count;
            result.TotalAvailableOpeningsCount = openingsCount;
            // For example, with 5 cards, openings_count 3 and 1 opened: RemainRewardsCount is 4
            // and RemainAvailableOpeningsCount is min(2, 4) = 2. With openings_count 7 it would be
            // min(6, 4) = 4.
            result.RemainRewardsCount = Math.Max(rewards.Count - openings.Count, 0);
            result.RemainAvailableOpeningsCount = Math.Min(Math.Max(openingsCount - openings.Count, 0), result.RemainRewardsCount);
            return result;
        }

        #endregion

        #region Specialization

        protected virtual IPromise BeginMissionPassTransactionUpdateAchievement(BeginMissionPassTransactionState transactionState)
        {
            // The completion result is discarded; a mission that is already passed needs no
            // update.
            return this.IsMissionPassed
                ? Promise.Resolved()
                : this.inventory.Achievements.CompleteAchievementProgress(this.Id).Then(r => Promise.Resolved());
        }

        /// <summary>
        /// Does nothing here; derived missions override it to act when a pass ends or fails.
        /// </summary>
        protected virtual IPromise EndMissionPassTransactionSpecializedAction(BeginMissionPassTransactionState transactionState, IBackendMissionPassSettings settings)
        {
            return Promise.Resolved();
        }

        protected virtual IList<AddedValue> CreateMissionPassTransactionGetAchievementRewards()
        {
            gachasIds.Clear();
            // An already-passed mission grants no achievement rewards again.
            return this.inventory == null || this.IsMissionPassed
                ? new List<AddedValue>()
                : this.inventory.Achievements.GetAchievementRewards(this.Id);
        }

        protected virtual BackendInventoryAchievementState GetAchivementState()
        {
            // Without an inventory, a new default state is returned.
            return this.inventory != null ? this.inventory.Achievements.GetAchievementState(this.Id) : new BackendInventoryAchievementState();
        }

        #endregion

        #region Helpers

        private static Dictionary<string, uint> GetAddedItems(IBackendMissionPassSettings settings)
        {
            var result = new Dictionary<string, uint>();
            if (settings != null && settings.AddedItems != null)
            {
                // Non-positive values are dropped, so the cast to uint can't wrap, and values
                // under the same key are summed.
                foreach (KeyValuePair<string, int> item in settings.AddedItems.Where(item => item.Value > 0))
                {
                    uint count;
                    result.TryGetValue(item.Key, out count);
                    result[item.Key] = count + (uint)item.Value;
                }
            }
            return result;
        }

        private Dictionary<string, object> CreatePassState(IBackendMissionPassSettings settings, BeginMissionPassTransactionState transactionState)
        {
            // The openings allowance comes from the mission property if present, otherwise from
            // the sum of the team members' CratesCapacity. For example, capacities 2 and 3 give 5.
            // The result is then raised to at least 1, so a missing team or a total of 0 gives 1.
            int? openingsCount = BackendHelpers.GetIntSafely(this.Properties, PROPERTY_KEY_FOR_PASS_OPENINGS);
            if (!openingsCount.HasValue && this.backendData != null && this.backendData.Team != null)
            {
                openingsCount = this.backendData.Team.Members
                    .Where(member => member != null && member.Level != null && member.Level.Stats != null)
                    .Sum(member => member.Level.Stats.CratesCapacity);
            }

            return new Dictionary<string, object>
            {
                { STATE_KEY_FOR_SETTINGS, settings != null ? settings.ToDictionary() : new Dictionary<string, object>() },
                { STATE_KEY_FOR_BEGUN, transactionState.isTransactionBegun },
                { STATE_KEY_FOR_REWARDS, BackendInventory.CloneObject(BackendHelpers.GetListSafely(this.Properties, PROPERTY_KEY_FOR_PASS_REWARDS)) ?? new List<object>() },
                { STATE_KEY_FOR_OPENINGS_COUNT, (long)Math.Max(openingsCount ?? 1, 1) },
                { STATE_KEY_FOR_OPENINGS, new List<object>() }
            };
        }

        /// <summary>
        /// Not queued itself; it runs when the promotion object invokes it. The inventory changes
        /// first, and the openings count rises by one only after that succeeds, for example from 3
        /// to 4.
        /// </summary>
        private IPromise PromoteMissionPass(BackendMissionAddedRemovedItems addedRemovedItems)
        {
            if (!this.IsMissionPassTransactionActive)
            {
                return Promise.Rejected(new InvalidOperationException(string.Format("Mission pass of {0} is not under way", this)));
            }

            return this.inventory.DirectModification.ModifyFromInventory(addedRemovedItems.AddedItems, addedRemovedItems.RemovedItems)
                .Then(r =>
                {
                    var passState = (Dictionary<string, object>)BackendInventory.CloneObject(this.passState);
                    passState[STATE_KEY_FOR_OPENINGS_COUNT] = (long)((BackendHelpers.GetIntSafely(passState, STATE_KEY_FOR_OPENINGS_COUNT) ?? 0) + 1);
                    return this.SavePassState(passState);
                });
        }

        /// <summary>
        /// A null state deletes the storage key, otherwise the state is written under
        /// PassStorageKey. Memory is updated only after storage resolves, and clearing also drops
        /// beginState.
        /// </summary>
        private IPromise SavePassState(Dictionary<string, object> passState)
        {
            if (this.Storage == null)
            {
                return Promise.Rejected(new InvalidOperationException("Local storage is not defined"));
            }

            IPromise saving = passState != null
                ? this.Storage.UpdateProperties(new Dictionary<string, object> { { this.PassStorageKey, passState } })
                : this.Storage.UpdateProperties(null, new[] { this.PassStorageKey });
            return saving.Then(() =>
            {
                this.passState = passState;
                if (passState == null)
                {
                    this.beginState = null;
                }
                this.NotifyPropertyChanged();
            });
        }

        /// <summary>
        /// The count comes from the stored quantity, defaulting to 0. An empty label or missing
        /// backendData leaves Item null. A stored weapon Id that still resolves wins over the
        /// currency label, and an unknown label leaves Item null.
        /// </summary>
        private BackendItemCount<IId> GetOpeningReward(IDictionary<string, object> opening)
        {
            var result = new BackendItemCount<IId>();
            string label = BackendHelpers.GetStringSafely(opening, AddedValue.FIELD_NAME_FOR_ITEM_LABEL);
            result.Count = BackendHelpers.GetIntSafely(opening, AddedValue.FIELD_NAME_FOR_QUANTITY) ?? 0;
            if (string.IsNullOrEmpty(label) || this.backendData == null)
            {
                return result;
            }

            string mutableItemId = BackendHelpers.GetStringSafely(opening, STATE_KEY_FOR_MUTABLE_ITEM);
            IWeapon weapon;
            ICurrency currency;
            if (mutableItemId != null && this.backendData.Weapons != null && ((IDictionary<string, IWeapon>)this.backendData.Weapons).TryGetValue(mutableItemId, out weapon))
            {
                result.Item = weapon;
            }
            else if (this.backendData.Currencies != null && this.backendData.Currencies.TryGetValue(label, out currency))
            {
                result.Item = currency;
            }
            return result;
        }

        private IRarity GetRarity(string id)
        {
            IRarity rarity;
            // Returns null when the id, backendData or Rarities is missing, or when the id is not
            // found.
            return id != null && this.backendData != null && this.backendData.Rarities != null
                && ((IDictionary<string, IRarity>)this.backendData.Rarities).TryGetValue(id, out rarity) ? rarity : null;
        }

        private IList<BackendItemCount<ICurrency>> ToCurrencies(IEnumerable<AddedValue> rewards)
        {
            var result = new List<BackendItemCount<ICurrency>>();
            if (rewards == null || this.backendData == null || this.backendData.Currencies == null)
            {
                return result;
            }

            foreach (AddedValue reward in rewards)
            {
                ICurrency currency;
                // Labels that are not currencies are skipped, so the result can be shorter than
                // the rewards list.
                if (reward != null && this.backendData.Currencies.TryGetValue(reward.ItemLabel, out currency))
                {
                    result.Add(new BackendItemCount<ICurrency> { Item = currency, Count = (int)reward.Quantity });
                }
            }
            return result;
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With the default empty name, listeners are told that all properties may have changed.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
