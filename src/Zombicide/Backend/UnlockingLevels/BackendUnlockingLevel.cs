/*
 * Builds one unlocking level from a spreadsheet row. Its Type comes from the "type" column. When a
 * missions catalog is available, it also gets a lazy link to the mission whose id is in the
 * "mission_passed_trigger" column. The level is available only while that linked mission reports
 * it has been passed. Change events from the linked mission are raised again with the mission's id
 * as the property name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.UnlockingLevels
{
    public class BackendUnlockingLevel : BackendCatalogItem<IBackendUnlockingLevelsCatalog>, IBackendUnlockingLevel
    {
        private const string PROPERTY_KEY_FOR_TYPE = "type";
        private const string PROPERTY_KEY_FOR_MISSION_PASSED_TRIGGER = "mission_passed_trigger";

        private readonly BackendLazyLink<IBackendMission> relatedMission;

        public BackendUnlockingLevel(IDictionary<string, object> source, IBackendUnlockingLevelsCatalog parent, BackendData backendData) : base(source, parent)
        {
            Type = ConstantsUnlockingLevels.GetUnlockingLevelTypeById(source.GetStringSafely(PROPERTY_KEY_FOR_TYPE));

            // When backendData or its Missions is null, relatedMission stays null. RelatedMission
            // then returns null and IsAvailable is always false.
            IBackendMissionsCatalog missionsCatalog = backendData?.Missions;
            if (missionsCatalog != null)
            {
                // A row without the trigger column gets the shared empty link instead of a lookup.
                // That link is subscribed to only if its Value is not null.
                relatedMission = source.ContainsKeySafely(PROPERTY_KEY_FOR_MISSION_PASSED_TRIGGER) ?
                    new BackendLazyLink<IBackendMission>(source.GetStringSafely(PROPERTY_KEY_FOR_MISSION_PASSED_TRIGGER), missionsCatalog) :
                    BackendLazyLink<IBackendMission>.empty;
                if (relatedMission.Value != null)
                {
                    relatedMission.Value.PropertyChanged += OnPropertyChanged;
                }
            }
        }
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The property name carries the id of the object that changed, not the name of a
            // changed property. The catalog can therefore tell which mission triggered the event.
            NotifyPropertyChanged(BackendId.GetObjectId(sender));
        }

        public ConstantsUnlockingLevels.Type Type
        {
            get;
            private set;
        }

        public IBackendMission RelatedMission
        {
            get
            {
                return relatedMission?.Value;
            }
        }

        public bool IsAvailable
        {
            get
            {
                // Requires both a linked mission and that mission's own passed flag. A row whose
                // trigger id matches no mission is therefore never available.
                return RelatedMission != null && RelatedMission.IsMissionPassed;
            }
        }

        public IDictionary<string, object> Properties
        {
            get;
            private set;
        }

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
    }
}
