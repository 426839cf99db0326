/*
 * Tracks which hospital level applies by following the level of the "bu_hospital" building. The
 * constructor builds the level table from the "levels" list, finds that building's level object in
 * the catalog and subscribes to its change event. Each change recomputes the current and next
 * level, then raises this object's own change event. The exposed values are read from the current
 * level, and SlotsCount stays zero unless the building is in the inventory.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Buildings;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;


namespace Selrolor.Zombicide.Backend.Hospitals.Levels
{
    public class BackendHospitalLevelUpdatable : IBackendHospitalLevelUpdatable
    {
        private const string PROPERTY_KEY_FOR_HOSPITAL_LEVELS = "levels";


        public BackendHospitalLevelUpdatable(IDictionary<string, object> source, IBackendBuildingsCatalog buildings)
        {
            if (source != null)
            {
                var levelsList = source.GetDictionariesListSafely(PROPERTY_KEY_FOR_HOSPITAL_LEVELS);

                if (levelsList != null)
                {
                    // Levels are numbered by list position starting from 1, so entry 0 becomes
                    // level 1.
                    allUpdates = new IBackendHospitalLevel[levelsList.Count];

                    for (var i = 0; i < levelsList.Count; i++)
                    {
                        var updateNumber = (i + 1);
                        var updateData = levelsList[i];

                        allUpdates[i] = new BackendHospitalLevel(updateData, updateNumber);
                    }
                }
            }

            if (buildings != null)
            {
                var relativeBuilding = buildings.GetItemSafely("bu_hospital");
                relativeBuildingLevelUpdatable = ((relativeBuilding != null) ?
                    (relativeBuilding.Level as IBackendBuildingLevelUpdatable) : null);
            }

            // Without a catalog, or without that building, nothing is subscribed and the building
            // level is treated as 0.
            if (relativeBuildingLevelUpdatable != null)
            {
                relativeBuildingLevelUpdatable.PropertyChanged += OnRelativeBuildingPropertyChanged;
            }

            ReinitializeUpdatesState();
        }


        ~BackendHospitalLevelUpdatable()
        {
            if (relativeBuildingLevelUpdatable != null)
            {
                relativeBuildingLevelUpdatable.PropertyChanged -= OnRelativeBuildingPropertyChanged;
            }
        }


        private void OnRelativeBuildingPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ReinitializeUpdatesState();
            // An empty property name tells listeners that any property may have changed.
            NotifyPropertyChanged();
        }



        private void ReinitializeUpdatesState()
        {
            nextUpdate = null;
            currentUpdate = null;
            
            if (allUpdates != null)
            {
                // Walks from the highest level down, keeping the previously visited level as next,
                // and stops at the first level whose number does not exceed the building's. With
                // levels 1..3 and building level 2, it visits 3 (current 3, next null), then 2
                // (current 2, next 3) and stops. With building level 0 no level matches, so the
                // loop ends with current level 1 and next level 2.
                for (var i = (allUpdates.Length - 1); i >= 0; i--)
                {
                    nextUpdate = currentUpdate;
                    currentUpdate = allUpdates[i];

                    var currentBuildingLevelNumber = ((relativeBuildingLevelUpdatable != null) ?
                        relativeBuildingLevelUpdatable.Number : 0);

                    if (currentUpdate.Number <= currentBuildingLevelNumber)
                    {
                        break;
                    }
                }
            }
        }


        private bool IsInInventory
        {
            get { return ((relativeBuildingLevelUpdatable != null) && relativeBuildingLevelUpdatable.IsInInventory); }
        }


        private readonly IBackendHospitalLevel[] allUpdates;
        private IBackendHospitalLevel currentUpdate;
        private IBackendHospitalLevel nextUpdate;
        private readonly IBackendBuildingLevelUpdatable relativeBuildingLevelUpdatable;


        public int HealingRate
        {
            get { return ((CurrentUpdate != null) ? CurrentUpdate.HealingRate : 0); }
        }


        public int SlotsCount
        {
            // Unlike HealingRate, the slot count also requires the building to be in the
            // inventory.
            get { return ((CurrentUpdate != null && IsInInventory) ? CurrentUpdate.SlotsCount : 0); }
        }


        /// <summary>
        /// This is null when the source had no levels list.
        /// </summary>
        public IList<IBackendHospitalLevel> AllUpdates
        {
            get { return allUpdates; }
        }


        public IBackendHospitalLevel CurrentUpdate
        {
            get { return currentUpdate; }
        }


        public IBackendHospitalLevel NextUpdate
        {
            get { return nextUpdate; }
        }


        public int Number
        {
            get { return ((CurrentUpdate != null) ? CurrentUpdate.Number : 0); }
        }


        #region INotifyPropertyChanged implementation


        public event PropertyChangedEventHandler PropertyChanged;


        private void NotifyPropertyChanged(string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #endregion
    }
}
