/*
 * Runs reward streaks defined by catalog items. Each label's catalog content lists day packages, a
 * claim period and a reset window. The service remembers, per label, the last claimed day number
 * and when it was claimed. GetPeriodicRewardState combines that memory with the current clock to
 * find which day comes next and how long until it unlocks or the streak restarts.
 * ClaimPeriodicReward rechecks that state inside a transaction, adds that day's package items, and
 * records the claim only in a commit callback; the memory round-trips through the periodic_rewards
 * metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Playlive;

namespace Selrolor.Zombicide.Backend.Inventories.PeriodicRewards
{
    public class BackendPeriodicRewardsService : BackendInventoryService, IBackendPeriodicRewardsService
    {
        #region Constants

        private const string CONTENT_KEY_FOR_DAYS = "days";
        private const string CONTENT_KEY_FOR_PERIOD = "period";
        private const string CONTENT_KEY_FOR_RESET = "reset";
        private const string DAY_KEY_FOR_DAY = "day";
        private const string STATE_KEY_FOR_DAY = "day";
        private const string STATE_KEY_FOR_TIME = "time";
        /// <summary>
        /// Default claim period in seconds, which is one day; the reset window defaults to twice
        /// whatever period is in effect.
        /// </summary>
        private const int DEFAULT_PERIOD = 24 * 60 * 60;

        #endregion

        #region Fields

        /// <summary>
        /// Maps each label to its last claimed day number and the time of that claim; a label
        /// without an entry is treated as never claimed.
        /// </summary>
        private readonly Dictionary<string, KeyValuePair<int, DateTime>> lastClaims = new Dictionary<string, KeyValuePair<int, DateTime>>();

        #endregion

        #region Constructors

        public BackendPeriodicRewardsService(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }

        #endregion

        #region BackendInventoryService

        public override string MetadataKey
        {
            get { return "periodic_rewards"; }
        }

        public override IDictionary<string, object> GetMetadata()
        {
            return this.lastClaims.ToDictionary(kv => kv.Key, kv => (object)new Dictionary<string, object>
            {
                { STATE_KEY_FOR_DAY, (long)kv.Value.Key },
                { STATE_KEY_FOR_TIME, ConvertTimeToMetadata(kv.Value.Value) }
            });
        }

        protected override void ReadMetadata(IDictionary<string, object> metadata)
        {
            this.lastClaims.Clear();
            if (metadata == null)
            {
                return;
            }

            foreach (KeyValuePair<string, object> kv in metadata)
            {
                var state = kv.Value as IDictionary<string, object>;
                DateTime? time = ConvertTimeFromMetadata(BackendHelpers.GetObjectSafely(state, STATE_KEY_FOR_TIME));
                int? day = BackendHelpers.GetIntSafely(state, STATE_KEY_FOR_DAY);
                // Entries without a readable day or time are dropped, so that label starts over at
                // day 1.
                if (time.HasValue && day.HasValue)
                {
                    this.lastClaims[kv.Key] = new KeyValuePair<int, DateTime>(day.Value, time.Value);
                }
            }
        }

        #endregion

        #region IBackendPeriodicRewardsService

        public BackendPeriodicRewardsState GetPeriodicRewardState(string label)
        {
            IDictionary<string, object> content = this.GetContent(label);
            IList<IDictionary<string, object>> days = GetDays(content);
            // Period is floored at 1 s, and reset is floored at the period. Example: with both
            // missing, period is 86400 and reset 172800; reset 30 with period 60 becomes 60.
            int period = Math.Max(BackendHelpers.GetIntSafely(content, CONTENT_KEY_FOR_PERIOD) ?? DEFAULT_PERIOD, 1);
            int reset = Math.Max(BackendHelpers.GetIntSafely(content, CONTENT_KEY_FOR_RESET) ?? 2 * period, period);

            var result = new BackendPeriodicRewardsState { MaxDay = days.Count };
            if (days.Count == 0)
            {
                result.Status = BackendPeriodicRewardsStatus.Unavailiable;
                return result;
            }

            KeyValuePair<int, DateTime> lastClaim;
            // Never claimed: the reward is claimable at once as day 1, and the last-claim and
            // duration fields keep their defaults.
            if (!this.lastClaims.TryGetValue(label, out lastClaim))
            {
                result.Status = BackendPeriodicRewardsStatus.Delivered;
                result.NextClaimDay = 1;
                return result;
            }

            double elapsed = (this.Now - lastClaim.Value).TotalSeconds;
            // The streak restarts once the reset window has passed or the final day was claimed.
            // Only the reset window also zeroes LastClaimDay, so after the final day LastClaimDay
            // still shows that day while NextClaimDay wraps to 1.
            bool isRestarted = elapsed >= reset || lastClaim.Key >= days.Count;
            result.LastClaimTime = lastClaim.Value;
            result.LastClaimDay = elapsed >= reset ? 0 : lastClaim.Key;
            result.NextClaimDay = isRestarted ? 1 : lastClaim.Key + 1;
            // Example with 7 days, period 86400 and reset 172800, day 3 claimed 108000 s ago:
            // NextClaimDay is 4, NextClaimDuration 0, NextRestartDuration 64800, and the status is
            // Delivered.
            result.NextClaimDuration = (int)Math.Max(Math.Ceiling(period - elapsed), 0);
            result.NextRestartDuration = (int)Math.Max(Math.Ceiling(reset - elapsed), 0);
            result.Status = elapsed >= period ? BackendPeriodicRewardsStatus.Delivered : BackendPeriodicRewardsStatus.Unavailiable;
            return result;
        }

        public IPromise<IBackendPeriodicRewardsClaimRewardTransaction> ClaimPeriodicReward(string label)
        {
            var transaction = new BackendPeriodicRewardsClaimRewardTransaction(this.InventoryStorage);
            return this.Perform<IBackendPeriodicRewardsClaimRewardTransaction>(transaction, () =>
            {
                if (this.InventoryStorage.GetCatalogResource<BaseResource>(label) == null)
                {
                    throw new ArgumentException(string.Format("Periodic reward {{{0}}} is not in the catalog", label));
                }

                BackendPeriodicRewardsState state = this.GetPeriodicRewardState(label);
                // Requires the Availiable flag in the freshly computed status, so a claim inside
                // the period throws with the remaining seconds.
                if ((state.Status & BackendPeriodicRewardsStatus.Availiable) != BackendPeriodicRewardsStatus.Availiable)
                {
                    throw new InvalidOperationException(string.Format("Periodic reward {{{0}}} is not available for {1} s", label, state.NextClaimDuration));
                }

                // NextClaimDay is 1-based and indexes the sorted list, so content day numbers only
                // set the order and gaps collapse: days 1 and 5 are the first and second claims.
                IDictionary<string, object> day = GetDays(this.GetContent(label))[state.NextClaimDay - 1];
                this.AddAddedValues(transaction, BackendHelpers.GetAddedValues(BackendHelpers.GetPackageItemsSafely(day)));

                // The claim time is captured here rather than at commit; lastClaims changes only
                // inside the DoOnCommit callback.
                DateTime now = this.Now;
                this.DoOnCommit(transaction, () =>
                {
                    this.lastClaims[label] = new KeyValuePair<int, DateTime>(state.NextClaimDay, now);
                });
            });
        }

        #endregion

        #region Helpers

        private DateTime Now
        {
            get { return this.InventoryStorage.Time != null ? this.InventoryStorage.Time.Now : BackendNoPlaylive.Now; }
        }

        private IDictionary<string, object> GetContent(string label)
        {
            return BackendHelpers.GetContentSafely(this.InventoryStorage.GetCatalogResource<BaseResource>(label));
        }

        private static IList<IDictionary<string, object>> GetDays(IDictionary<string, object> content)
        {
            IList<IDictionary<string, object>> days = BackendHelpers.GetDictionariesListSafely(content, CONTENT_KEY_FOR_DAYS);
            if (days == null)
            {
                return new List<IDictionary<string, object>>();
            }
            // Each entry sorts by its own day value, or by its 1-based position when it has none.
            // OrderBy is stable, so ties keep input order; entries {day 3}, {}, {day 1} get keys
            // 3, 2, 1 and come out reversed.
            return days.Select((day, index) => new KeyValuePair<int, IDictionary<string, object>>(BackendHelpers.GetIntSafely(day, DAY_KEY_FOR_DAY) ?? index + 1, day))
                .OrderBy(kv => kv.Key)
                .Select(kv => kv.Value)
                .ToList();
        }

        #endregion
    }
}
