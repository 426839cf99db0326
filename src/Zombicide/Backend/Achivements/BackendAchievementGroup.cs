/*
 * Bundles the achievement resources that share one group value into a single group entry, taking
 * its Id and type from the first element. Each non-null element becomes a BackendAchievement. The
 * group forwards that achievement's change events and uses the result of BackendId.GetObjectId for
 * the sender as the property name, so a listener on the group learns which achievement changed.
 * Properties stays an empty dictionary.
 */
using System;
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
using ConstantsAchievements = Selrolor.Zombicide.Constants.ConstantsAchievements;

namespace Selrolor.Zombicide.Backend.Achivements
{
    public class BackendAchievementGroup : IBackendAchievementGroup, INotifyPropertyChanged
    {
        private const string GROUP_ID_FORMAT = "{0}_{1}_group";
        
        public BackendAchievementGroup(
            IList<Selrolor.Playlive.BaseResource> groupElements, 
            IBackendAchievementGroupsCatalog parent,
            IBackendInventory inventory,
            BackendData backendData)
        {
            this.Parent = parent;
            this.Properties = new Dictionary<string, object>();

            // The Id is "ac_<group>_group" built from the first element; for example, group
            // "kills" gives "ac_kills_group". A null or empty list, or a null first element, gives
            // an empty Id.
            this.Id = groupElements != null && groupElements.Count > 0 && groupElements[0] != null ?
                string.Format(GROUP_ID_FORMAT, "ac", 
                    BackendHelpers.GetStringSafely(groupElements[0].Properties, "group")) : string.Empty;
            // A missing first element falls back to the system type.
            this.Type = groupElements != null && groupElements.Count > 0 && groupElements[0] != null ?
                ConstantsAchievements.GetAchievementTypeById(
                    BackendHelpers.GetStringSafely(groupElements[0].Properties, "type")) : ConstantsAchievements.Type.system;

            this.Achievements = new List<IBackendAchievement>();

            // Unlike the Id and Type lookups above, this loop needs groupElements to be non-null.
            foreach (Selrolor.Playlive.BaseResource el in groupElements)
            {
                // Null entries are skipped, so Achievements can hold fewer items than
                // groupElements.
                if (el == null)
                {
                    continue;
                }

                BackendAchievement item = new BackendAchievement(el, inventory, backendData);
                item.PropertyChanged += this.OnPropertyChanged;

                this.Achievements.Add(item);
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The original property name is replaced by the sending achievement's object id, so
            // listeners see which achievement changed rather than which property.
            this.NotifyPropertyChanged(BackendId.GetObjectId(sender));
        }

        #region IBackendAchievementGroup implementaiton

        public IList<IBackendAchievement> Achievements { get; private set; }

        public IBackendAchievementGroupsCatalog Parent { get; private set; }

        public ConstantsAchievements.Type Type { get; private set; }

        #endregion

        #region IBackendCatalogItem implementation
        public IDictionary<string, object> Properties { get; private set; }

        public string Id { get; private set; }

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
