/*
 * Achievement side of the inventory, addressed by achievement label: it reads rewards and state
 * synchronously, while claims and progress changes return promises that each yield an achievement
 * progress transaction, in single-label or batch form.
 */
using System.Collections.Generic;
using RSG;
using Selrolor.Playlive.Entities;

namespace Selrolor.Zombicide.Backend.Inventories.Achievements
{
    public interface IBackendInventoryAchievementsService : IBackendInventoryService
    {
        IList<AddedValue> GetAchievementRewards(string label);
        BackendInventoryAchievementState GetAchievementState(string label);
        
        /// <summary>
        /// The single-label and batch overloads return the same transaction type, so callers can
        /// handle both results the same way.
        /// </summary>
        IPromise<IBackendUpdateAchievementProgressTransaction> ClaimAchievementReward(string label);
        IPromise<IBackendUpdateAchievementProgressTransaction> ClaimAchievementReward(IEnumerable<string> achievementsLabels);
        
        /// <summary>
        /// The batch overload takes label and progress pairs, so one call carries values for
        /// several achievements.
        /// </summary>
        IPromise<IBackendUpdateAchievementProgressTransaction> UpdateAchievementProgress(string label, int progress);
        IPromise<IBackendUpdateAchievementProgressTransaction> UpdateAchievementProgress(IEnumerable<KeyValuePair<string, int>> achievementsProgress);
        
        /// <summary>
        /// Reset and complete take only a label, so no target progress value is passed by the
        /// caller.
        /// </summary>
        IPromise<IBackendUpdateAchievementProgressTransaction> ResetAchievementProgress(string label);
        IPromise<IBackendUpdateAchievementProgressTransaction> CompleteAchievementProgress(string label);
    }
}
