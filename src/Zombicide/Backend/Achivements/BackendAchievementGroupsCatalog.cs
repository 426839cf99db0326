/*
 * Groups achievement resources into catalog entries and sends progress updates in batches.
 * Initialize keeps the resources whose label starts with "ac" and sorts them by their group
 * property. It then walks the sorted array and collects each run of equal group values into one
 * BackendAchievementGroup; a run whose first element has a null or "system" type is left out. Each
 * group is stored under its Id in the sorted list returned by GetItems, and the catalog relays the
 * group's change events. UpdateAchievementProgress sends all progress values to the inventory's
 * achievements service in one call and, once that resolves, tells each affected achievement to
 * refresh.
 */
using Selrolor.Playlive.Entities;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Inventories.Achievements;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using RSG;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ConstantsAchievements = Selrolor.Zombicide.Constants.ConstantsAchievements;

namespace Selrolor.Zombicide.Backend.Achivements
{
    public class BackendAchievementGroupsCatalog : BackendCatalog<IBackendAchievementGroup>, IBackendAchievementGroupsCatalog
    {
        private const string ACHIEVEMENTS_SYSTEM_TYPE_ID = "system";

        private BackendData backendData;
        private IEnumerable<Selrolor.Playlive.BaseResource> sources;
        private IBackendInventory inventory;

		private readonly SortedList<string, IBackendAchievementGroup> items = new SortedList<string, IBackendAchievementGroup>();

        public BackendAchievementGroupsCatalog(
            IEnumerable<Selrolor.Playlive.BaseResource> sources,
            IBackendInventory inventory,
            BackendData backendData)
        {
            this.sources = sources;
            this.backendData = backendData;
            this.inventory = inventory;
        }

        public IPromise<IBackendUpdateAchievementProgressTransaction> UpdateAchievementProgress(
            IEnumerable<KeyValuePair<IBackendAchievement, int>> achievementsProgress)
        {
            if (achievementsProgress == null)
            {
                // A null argument is reported as a rejected promise, not a throw; an empty
                // sequence is still sent to the service.
                return Promise<IBackendUpdateAchievementProgressTransaction>.Rejected(new System.ArgumentNullException("achievementsProgress"));
            }

            return 
                this.inventory.Achievements.UpdateAchievementProgress(
                    achievementsProgress.Select((kv) =>
                     {
                         // Each key is cast to IId to read the id sent to the service, so every
                         // key must implement IId.
                         return new KeyValuePair<string, int>(((IId)kv.Key).Id, kv.Value);
                     }))
                    .Then(
                        (r) =>
                        {
                            // achievementsProgress is enumerated a second time here. The refreshed
                            // achievements match the ones sent only if the sequence yields the
                            // same items on each enumeration.
                            foreach (KeyValuePair<IBackendAchievement, int> kv in achievementsProgress)
                            {
                                // Only BackendAchievement instances can be told to refresh; other
                                // implementations of the interface get no notification.
                                BackendAchievement achievement = kv.Key as BackendAchievement;
                                if (achievement != null)
                                {
                                    achievement.NotifyPropertyChanged(string.Empty);
                                }
                            }
                        });
        }

        public bool IsInitialized { get; private set; }

        public IPromise Initialize()
        {
            // Clearing first lets Initialize be called again to rebuild the groups.
            this.items.Clear();

            if (this.sources != null)
            {
                var achievements =
                    (from x in this.sources
                    where x.Label != null && x.Label.StartsWith("ac")
                    orderby BackendHelpers.GetStringSafely(x.Properties, "group")
                    select x).ToArray();

                int achievementsIndex = 0;
                List<Selrolor.Playlive.BaseResource> tempAchievementsGroup = new List<Selrolor.Playlive.BaseResource>();

                // The loop allows up to one pass per element, but it exits as soon as
                // achievementsIndex has moved past every element, so in practice there is one pass
                // per run.
                for (int i = 0; i < achievements.Length; i++)
                {
                    if (achievementsIndex >= achievements.Length)
                    {
                        break;
                    }

                    tempAchievementsGroup.Clear();

                    Selrolor.Playlive.BaseResource properties = achievements[achievementsIndex];
                    string group = BackendHelpers.GetStringSafely(properties.Properties, "group");

                    // Collects the run that starts at achievementsIndex and moves the index past
                    // each match, so the next pass begins at the following group. With groups a,
                    // a, b the first pass takes indices 0 and 1 and leaves the index at 2, the
                    // second takes index 2, and the third breaks.
                    for (int j = achievementsIndex; j < achievements.Length; j++)
                    {
                        if (BackendHelpers.GetStringSafely(achievements[j].Properties, "group") == group)
                        {
                            achievementsIndex += 1;
                            tempAchievementsGroup.Add(achievements[j]);
                        }
                        else
                        {
                            break;
                        }
                    }

                    // Only the first element's type decides whether the whole run is kept.
                    if (tempAchievementsGroup.Count > 0 && 
                        BackendHelpers.GetStringSafely(tempAchievementsGroup[0].Properties, "type") != ACHIEVEMENTS_SYSTEM_TYPE_ID && 
                        BackendHelpers.GetStringSafely(tempAchievementsGroup[0].Properties, "type") != null)
                    {
                        BackendAchievementGroup item = new BackendAchievementGroup(tempAchievementsGroup, this, this.inventory, this.backendData);
                        item.PropertyChanged += this.OnPropertyChanged;

                        this.items.Add(item.Id, item);
                    }
                }
            }

            // Always resolves; null sources simply give an empty catalog.
            this.IsInitialized = true;

            return Promise.Resolved();
        }

        #region BackendCatalog<IBackendAchievementGroup> implementation

        protected override SortedList<string, IBackendAchievementGroup> GetItems()
        {
            return this.items;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.NotifyPropertyChanged(BackendId.GetObjectId(sender));
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
