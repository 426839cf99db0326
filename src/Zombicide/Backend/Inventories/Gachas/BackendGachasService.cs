/*
 * Draws rewards from gacha resources in the catalog. Each draw looks up its gacha, charges its
 * price once, rolls the rewards and adds each reward's quantity to the item named by its label,
 * all in one transaction. DrawRewards reads from the gacha content how many rolls to make and
 * repeats DrawReward. DrawReward picks one entry by weight using Unity's random generator. A label
 * missing from the catalog throws, and so does a gacha with no entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RSG;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories.Gachas
{
    public class BackendGachasService : BackendInventoryService, IBackendGachasService
    {
        #region Constants

        private const string CONTENT_KEY_FOR_REWARDS_COUNT = "rewards_count";
        private const string FIELD_NAME_FOR_WEIGHT = "weight";

        #endregion

        #region Constructors

        public BackendGachasService(IBackendInventoryStorage inventoryStorage)
            : base(inventoryStorage)
        {
        }

        #endregion

        #region IBackendGachasService

        public IPromise<IBackendInventoryGachaDrawTransaction> Draw(string label, DrawPrice price, IEnumerable<string> uniqueItemsIds = null, string userData = null)
        {
            return this.Draw(new[] { new KeyValuePair<string, DrawPrice>(label, price) }, uniqueItemsIds, userData);
        }

        public IPromise<IBackendInventoryGachaDrawTransaction> Draw(IEnumerable<KeyValuePair<string, DrawPrice>> draws, IEnumerable<string> uniqueItemsIds = null, string userData = null)
        {
            var transaction = new BackendInventoryGachaDrawTransaction(this.InventoryStorage);
            return this.Perform<IBackendInventoryGachaDrawTransaction>(transaction, () =>
            {
                if (draws == null)
                {
                    return;
                }

                foreach (KeyValuePair<string, DrawPrice> draw in draws)
                {
                    BaseResource gacha = this.InventoryStorage.GetCatalogResource<BaseResource>(draw.Key);
                    if (gacha == null)
                    {
                        throw new ArgumentException(string.Format("Gacha {{{0}}} is not in the catalog", draw.Key));
                    }

                    // The price is charged for a single unit per draw, whatever the number of
                    // rewards.
                    this.AddPrice(transaction, draw.Value, 1, true);
                    foreach (AddedValue reward in DrawRewards(gacha))
                    {
                        // Rewards are added through AddItemCount's default count type.
                        this.AddItemCount(transaction, reward.ItemLabel, (int)reward.Quantity);
                    }
                }
            });
        }

        #endregion

        public static IList<AddedValue> DrawRewards(BaseResource gacha)
        {
            IDictionary<string, object> content = BackendHelpers.GetContentSafely(gacha);
            IList<object> entries = BackendHelpers.GetPackageItemsSafely(content);
            if (entries == null || entries.Count == 0)
            {
                throw new InvalidOperationException(string.Format("Gacha {0} has nothing to draw", gacha));
            }

            // A missing count gives 1 roll, and a negative count such as -2 gives 0 rolls and an
            // empty list.
            int rewardsCount = Math.Max(BackendHelpers.GetIntSafely(content, CONTENT_KEY_FOR_REWARDS_COUNT) ?? 1, 0);
            var result = new List<AddedValue>(rewardsCount);
            for (int i = 0; i < rewardsCount; i++)
            {
                // The candidates are the same on every roll, so either every roll returns a reward
                // or none does.
                AddedValue drawn = DrawReward(entries);
                if (drawn != null)
                {
                    result.Add(drawn);
                }
            }
            return result;
        }

        public static AddedValue DrawReward(IList<object> entries)
        {
            var candidates = new List<KeyValuePair<AddedValue, float>>();
            if (entries != null)
            {
                foreach (object entry in entries)
                {
                    var entryDictionary = entry as IDictionary<string, object>;
                    AddedValue addedValue = AddedValue.FromDictionary(entryDictionary);
                    // An entry with no weight counts as 1. Entries with a weight of zero or less,
                    // or whose AddedValue is null, are never drawn.
                    float weight = (float)(BackendHelpers.GetDecimalSafely(entryDictionary, FIELD_NAME_FOR_WEIGHT) ?? 1m);
                    if (addedValue != null && weight > 0f)
                    {
                        candidates.Add(new KeyValuePair<AddedValue, float>(addedValue, weight));
                    }
                }
            }
            if (candidates.Count == 0)
            {
                return null;
            }

            // Unity's float Random.Range includes its upper bound, so the roll can equal the total
            // weight.
            float roll = UnityEngine.Random.Range(0f, candidates.Sum(candidate => candidate.Value));
            foreach (KeyValuePair<AddedValue, float> candidate in candidates)
            {
                // Example: weights 1 and 3 give a total of 4. A roll of 2.5 fails the first
                // candidate (2.5 < 1), drops to 1.5, and picks the second (1.5 < 3).
                if (roll < candidate.Value)
                {
                    return candidate.Key;
                }
                roll -= candidate.Value;
            }
            // Reached when the roll equals the total, or when rounding leaves it just past the
            // last weight; the last candidate is returned.
            return candidates[candidates.Count - 1].Key;
        }
    }
}
