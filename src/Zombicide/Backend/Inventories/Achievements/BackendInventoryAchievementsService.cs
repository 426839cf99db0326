/*
 * Tracks achievement progress per catalog label and the labels whose reward has been claimed. The
 * state is loaded through ReadMetadata and saved through GetMetadata. Every change goes through
 * Perform: the fill step checks the catalog, computes new values and adds any rewards to a
 * transaction. The in-memory dictionaries change only in DoOnCommit callbacks, which run after the
 * storage applies that transaction, so a rejected or rolled-back change leaves them as they were.
 * An achievement's requirement comes from its catalog resource and is never below 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories.Achievements
{
    public class BackendInventoryAchievementsService : BackendInventoryService, IBackendInventoryAchievementsService
    {
        #region Constants

        private const string CONTENT_KEY_FOR_REQUIREMENT = "requirement";
        private const string CONTENT_KEY_FOR_REWARDS = "rewards";
        private const string PROPERTY_KEY_FOR_MAIN_VALUE = "main_value";
        private const string STATE_KEY_FOR_PROGRESS = "progress";
        private const string STATE_KEY_FOR_RECEIVED = "received";

        #endregion

        #region Fields

        /// <summary>
        /// Only non-zero progress is stored; a missing label reads as 0. ReadMetadata and
        /// ChangeProgress both drop zeros to keep it that way.
        /// </summary>
        private readonly Dictionary<string, int> progresses = new Dictionary<string, int>();

        /// <summary>
        /// Labels whose reward was claimed. A label can be here without any entry in progresses,
        /// for example after progress went back to 0.
        /// </summary>
        private readonly HashSet<string> received = new HashSet<string>();

        #endregion

        #region Constructors

        public BackendInventoryAchievementsService(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }

        #endregion

        #region BackendInventoryService

        /// <summary>
        /// The file storage writes this key's data at the top level of the saved file and moves it
        /// back under metadata on load, so Initialize finds it here.
        /// </summary>
        public override string MetadataKey
        {
            get { return BackendNoPlaylive.NO_PLAYLIVE_INVENTORY_KEY_FOR_ACHIEVEMENTS; }
        }

        /// <summary>
        /// Covers every label that has progress or a claimed reward. For example, progresses {a: 3}
        /// and received {b} give a: {progress 3, received false} and b: {progress 0, received
        /// true}. Progress is written as a long.
        /// </summary>
        public override IDictionary<string, object> GetMetadata()
        {
            var result = new Dictionary<string, object>();
            foreach (string label in this.progresses.Keys.Union(this.received))
            {
                int progress;
                this.progresses.TryGetValue(label, out progress);
                result[label] = new Dictionary<string, object>
                {
                    { STATE_KEY_FOR_PROGRESS, (long)progress },
                    { STATE_KEY_FOR_RECEIVED, this.received.Contains(label) }
                };
            }
            return result;
        }

        protected override void ReadMetadata(IDictionary<string, object> metadata)
        {
            // Clearing first means a second initialization replaces the earlier state instead of
            // merging into it.
            this.progresses.Clear();
            this.received.Clear();
            if (metadata == null)
            {
                return;
            }

            foreach (KeyValuePair<string, object> kv in metadata)
            {
                IDictionary<string, object> state = kv.Value as IDictionary<string, object>;
                int progress = BackendHelpers.GetIntSafely(state, STATE_KEY_FOR_PROGRESS) ?? 0;
                // Zero progress is not stored, which keeps the invariant of the progresses field.
                if (progress != 0)
                {
                    this.progresses[kv.Key] = progress;
                }
                if (BackendHelpers.GetBoolSafely(state, STATE_KEY_FOR_RECEIVED) ?? false)
                {
                    this.received.Add(kv.Key);
                }
            }
        }

        #endregion

        #region IBackendInventoryAchievementsService

        public IList<AddedValue> GetAchievementRewards(string label)
        {
            IDictionary<string, object> content = BackendHelpers.GetContentSafely(this.InventoryStorage.GetCatalogResource<BaseResource>(label));
            // Package items win over the plain rewards list when the content has both. The result
            // is never null, so callers can test Count directly.
            IList<object> rewards = BackendHelpers.GetPackageItemsSafely(content) ?? BackendHelpers.GetValueSafely<IList<object>>(content, CONTENT_KEY_FOR_REWARDS);
            return BackendHelpers.GetAddedValues(rewards) ?? new List<AddedValue>();
        }

        public BackendInventoryAchievementState GetAchievementState(string label)
        {
            int progress;
            // A null label is looked up as the empty string because Dictionary keys cannot be
            // null; such a label simply has no progress.
            this.progresses.TryGetValue(label ?? string.Empty, out progress);
            // The requirement is at least 1, so an untouched achievement with progress 0 is never
            // Achieved.
            int requirement = this.GetRequirement(label);
            bool hasRewards = this.GetAchievementRewards(label).Count > 0;

            BackendInventoryAchievementRewardStatus rewardStatus = hasRewards
                ? BackendInventoryAchievementRewardStatus.Envisaged
                : BackendInventoryAchievementRewardStatus.NotEnvisaged;
            if (label != null && this.received.Contains(label))
            {
                rewardStatus |= BackendInventoryAchievementRewardStatus.Received;
            }

            // Achieved means progress has reached the requirement. Progress 5 with requirement 5
            // is Achieved; progress 4 is not.
            return new BackendInventoryAchievementState
            {
                Progress = progress,
                Requirement = requirement,
                ProgressStatus = progress >= requirement ? BackendInventoryAchievementProgressStatus.Achieved : BackendInventoryAchievementProgressStatus.NotAchieved,
                RewardStatus = rewardStatus
            };
        }

        public IPromise<IBackendUpdateAchievementProgressTransaction> ClaimAchievementReward(string label)
        {
            return this.ClaimAchievementReward(new[] { label });
        }

        public IPromise<IBackendUpdateAchievementProgressTransaction> ClaimAchievementReward(IEnumerable<string> achievementsLabels)
        {
            // Duplicate labels are removed so one call cannot add the same reward twice. A null
            // sequence becomes an empty claim.
            string[] labels = achievementsLabels != null ? achievementsLabels.Distinct().ToArray() : new string[0];
            var transaction = new BackendUpdateAchievementProgressTransaction(this.InventoryStorage);
            return this.Perform<IBackendUpdateAchievementProgressTransaction>(transaction, () =>
            {
                // Every label is validated before commit. One missing, unachieved or already
                // claimed label throws, and Perform then rolls back the whole transaction,
                // including rewards already added for earlier labels.
                foreach (string label in labels)
                {
                    this.CheckAchievement(label);
                    BackendInventoryAchievementState state = this.GetAchievementState(label);
                    if (!state.IsAchieved)
                    {
                        throw new InvalidOperationException(string.Format("Achievement {{{0}}} is not achieved", label));
                    }
                    if (state.IsReceived)
                    {
                        throw new InvalidOperationException(string.Format("Reward of achievement {{{0}}} is already received", label));
                    }
                    this.AddAddedValues(transaction, this.GetAchievementRewards(label));
                }

                // Labels are marked received only once the transaction is applied.
                this.DoOnCommit(transaction, () =>
                {
                    foreach (string label in labels)
                    {
                        this.received.Add(label);
                    }
                });
            });
        }

        public IPromise<IBackendUpdateAchievementProgressTransaction> UpdateAchievementProgress(string label, int progress)
        {
            return this.UpdateAchievementProgress(new[] { new KeyValuePair<string, int>(label, progress) });
        }

        public IPromise<IBackendUpdateAchievementProgressTransaction> UpdateAchievementProgress(IEnumerable<KeyValuePair<string, int>> achievementsProgress)
        {
            KeyValuePair<string, int>[] updates = achievementsProgress != null ? achievementsProgress.ToArray() : new KeyValuePair<string, int>[0];
            // ChangeProgress removes duplicate labels, so every update for one label is summed
            // into a single delta. For example, current 3 with updates (a, +2) and (a, -10) gives
            // max(3 - 8, 0) = 0, and the entry is removed on commit.
            return this.ChangeProgress(updates.Select(update => update.Key), (label, progress) =>
            {
                int delta = updates.Where(update => update.Key == label).Sum(update => update.Value);
                // Progress is clamped so it never goes negative.
                return Math.Max(progress + delta, 0);
            });
        }

        public IPromise<IBackendUpdateAchievementProgressTransaction> ResetAchievementProgress(string label)
        {
            // The true flag also clears the received mark, so the reward can be claimed again
            // after progress reaches the requirement once more.
            return this.ChangeProgress(new[] { label }, (l, progress) => 0, true);
        }

        public IPromise<IBackendUpdateAchievementProgressTransaction> CompleteAchievementProgress(string label)
        {
            // Raises progress to the requirement but never lowers it: progress 7 with requirement
            // 5 stays 7, and progress 2 becomes 5.
            return this.ChangeProgress(new[] { label }, (l, progress) => Math.Max(progress, this.GetRequirement(l)));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The change function gets the label and its committed progress and returns the new value.
        /// New values are computed during fill and written only on commit; a new value of 0 removes
        /// the label's entry.
        /// </summary>
        private IPromise<IBackendUpdateAchievementProgressTransaction> ChangeProgress(IEnumerable<string> labels, Func<string, int, int> change, bool resetReward = false)
        {
            string[] changedLabels = labels.Distinct().ToArray();
            var transaction = new BackendUpdateAchievementProgressTransaction(this.InventoryStorage);
            return this.Perform<IBackendUpdateAchievementProgressTransaction>(transaction, () =>
            {
                var progresses = new Dictionary<string, int>();
                foreach (string label in changedLabels)
                {
                    // An unknown label throws here, which makes Perform reject the promise and
                    // roll back.
                    this.CheckAchievement(label);
                    int progress;
                    this.progresses.TryGetValue(label, out progress);
                    progresses[label] = change(label, progress);
                }

                this.DoOnCommit(transaction, () =>
                {
                    foreach (KeyValuePair<string, int> kv in progresses)
                    {
                        if (kv.Value != 0)
                        {
                            this.progresses[kv.Key] = kv.Value;
                        }
                        else
                        {
                            this.progresses.Remove(kv.Key);
                        }
                        // Only ResetAchievementProgress passes resetReward.
                        if (resetReward)
                        {
                            this.received.Remove(kv.Key);
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Rejects null, empty and non-catalog labels with ArgumentException; every mutation calls
        /// this before touching a label.
        /// </summary>
        private void CheckAchievement(string label)
        {
            if (string.IsNullOrEmpty(label) || this.InventoryStorage.GetCatalogResource<BaseResource>(label) == null)
            {
                throw new ArgumentException(string.Format("Achievement {{{0}}} is not in the catalog", label));
            }
        }

        private int GetRequirement(string label)
        {
            BaseResource resource = this.InventoryStorage.GetCatalogResource<BaseResource>(label);
            // The content "requirement" is tried first, then the resource property "main_value",
            // then the default of 1.
            int? requirement = BackendHelpers.GetIntSafely(BackendHelpers.GetContentSafely(resource), CONTENT_KEY_FOR_REQUIREMENT)
                ?? BackendHelpers.GetIntSafely(resource != null ? resource.Properties : null, PROPERTY_KEY_FOR_MAIN_VALUE);
            // Clamped to at least 1, so a requirement of 0 or -3 becomes 1 and an achievement can
            // never be complete at zero progress.
            return Math.Max(requirement ?? 1, 1);
        }

        #endregion
    }
}
