/*
 * Describes one day of a periodic reward from a raw dictionary. The day number and an id built
 * from the parent reward id and that number are fixed at construction. The rarity and the currency
 * rewards are looked up in the shared data on each read.
 */
using System.Collections.Generic;
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.PeriodicRewards
{
    public class BackendPeriodicRewardDay : IBackendPeriodicRewardDay
    {
        private const string KEY_FOR_DAY = "day";
        private const string KEY_FOR_RARITY = "rarity";

        private readonly BackendData backendData;

        public BackendPeriodicRewardDay(string periodicRewardId, int index, IDictionary<string, object> day, BackendData backendData)
        {
            this.backendData = backendData;
            Properties = day;
            // Example: the third entry in the list, with no day key, gets Day 3.
            Day = BackendHelpers.GetIntSafely(day, KEY_FOR_DAY) ?? index + 1;
            Id = BackendId.GetObjectPath(periodicRewardId, Day.ToString());
        }

        public string Id { get; private set; }

        public IDictionary<string, object> Properties { get; private set; }

        public int Day { get; private set; }

        public IRarity Rarity
        {
            get
            {
                IRarity rarity;
                string label = BackendHelpers.GetStringSafely(Properties, KEY_FOR_RARITY);
                // An absent rarity label, or one that is not among the known rarities, yields
                // null.
                return label != null && this.backendData.Rarities.TryGetValue(label, out rarity) ? rarity : null;
            }
        }

        public IList<BackendItemCount<ICurrency>> GetRewards()
        {
            var result = new List<BackendItemCount<ICurrency>>();
            foreach (AddedValue reward in BackendHelpers.GetAddedValues(BackendHelpers.GetPackageItemsSafely(Properties)))
            {
                ICurrency currency;
                // Package entries whose label is not a known currency are dropped without notice.
                if (this.backendData.Currencies.TryGetValue(reward.ItemLabel, out currency))
                {
                    // The quantity is cast to int to fill the count.
                    result.Add(new BackendItemCount<ICurrency> { Item = currency, Count = (int)reward.Quantity });
                }
            }
            return result;
        }
    }
}
