/*
 * Catalog of achievement groups that raises property-change notifications and can push progress
 * for many achievements in one call.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using RSG;

namespace Selrolor.Zombicide.Backend.Achivements
{
    public interface IBackendAchievementGroupsCatalog : IBackendCatalog<IBackendAchievementGroup>, INotifyPropertyChanged
    {
        /// <summary>
        /// Each pair maps an achievement to an int progress value, and the promise yields the
        /// resulting progress transaction.
        /// </summary>
        IPromise<IBackendUpdateAchievementProgressTransaction> UpdateAchievementProgress(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<IBackendAchievement, int>> achievementsProgress);
    }
}
