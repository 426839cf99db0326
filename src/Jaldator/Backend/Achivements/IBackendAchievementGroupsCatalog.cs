using System.ComponentModel;
using Selrolor.Jaldator.Backend.Catalogs;
using Selrolor.Jaldator.Backend.Inventories.Achievements;
using RSG;

namespace Selrolor.Jaldator.Backend.Achivements
{
    public interface IBackendAchievementGroupsCatalog : IBackendCatalog<IBackendAchievementGroup>, INotifyPropertyChanged
    {
        IPromise<IBackendUpdateAchievementProgressTransaction> UpdateAchievementProgress(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<IBackendAchievement, int>> achievementsProgress);
    }
}
