/*
 * Wraps a periodic reward resource. The day list is built once in the constructor from the
 * content, while the period, reset and order are read again on each access. State queries and
 * claims go to the inventory's periodic rewards, keyed by this reward's id.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Zombicide.Backend.Inventories.PeriodicRewards;

namespace Selrolor.Zombicide.Backend.PeriodicRewards
{
    public class BackendPeriodicReward : BackendEntity, IBackendPeriodicReward
    {
        private const string PROPERTY_KEY_FOR_ORDER = "order";
        private const string CONTENT_KEY_FOR_PERIOD = "period";
        private const string CONTENT_KEY_FOR_RESET = "reset";
        private const string CONTENT_KEY_FOR_DAYS = "days";

        private readonly BackendData backendData;
        private readonly IDictionary<string, object> content;

        public BackendPeriodicReward(BaseResource resource, BackendData backendData)
            : base(resource)
        {
            this.backendData = backendData;
            this.content = BackendHelpers.GetContentSafely(resource);
            IList<IDictionary<string, object>> days = BackendHelpers.GetDictionariesListSafely(this.content, CONTENT_KEY_FOR_DAYS) ?? new List<IDictionary<string, object>>();
            // Each day receives its zero-based index as a fallback day number, and the list is
            // then sorted by the resulting day number.
            Days = days.Select((day, index) => (IBackendPeriodicRewardDay)new BackendPeriodicRewardDay(Id, index, day, backendData)).OrderBy(day => day.Day).ToList();
        }

        // In seconds.
        public int AvailabilityDuration
        {
            // A missing or unreadable value reads as zero.
            get { return BackendHelpers.GetIntSafely(this.content, CONTENT_KEY_FOR_PERIOD) ?? 0; }
        }

        public IList<IBackendPeriodicRewardDay> Days { get; private set; }

        public int Order
        {
            // A missing order reads as zero; the catalog picks the reward with the lowest Order as
            // the current one.
            get { return BackendHelpers.GetIntSafely(Properties, PROPERTY_KEY_FOR_ORDER) ?? 0; }
        }

        // In seconds.
        public int ResetDuration
        {
            get { return BackendHelpers.GetIntSafely(this.content, CONTENT_KEY_FOR_RESET) ?? 0; }
        }

        public BackendPeriodicRewardState GetPeriodicRewardState()
        {
            // Builds a new snapshot on each call, copied from the inventory state at that moment.
            return new BackendPeriodicRewardState(this.backendData.Inventory.PeriodicRewards.GetPeriodicRewardState(Id));
        }

        public IPromise<IBackendPeriodicRewardsClaimRewardTransaction> ClaimPeriodicRewardReward()
        {
            return this.backendData.Inventory.PeriodicRewards.ClaimPeriodicReward(Id).Then(transaction =>
            {
                // An empty property name tells listeners that any property may have changed. The
                // event is raised only after the claim resolves, never on failure.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(string.Empty));
                }
                return transaction;
            });
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
