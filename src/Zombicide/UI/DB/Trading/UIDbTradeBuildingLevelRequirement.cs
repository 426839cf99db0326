/*
 * Shows which level a related building must reach before the bound item can advance to its next
 * level. The label appears only while the building is still below that level. Subclasses supply
 * the building and the next level. Refresh finds the building in the backend data, scans its level
 * updates, and formats the required level with the localized building name; otherwise it hides the
 * label.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.Tools;
using static Selrolor.Zombicide.Constants.ConstantsBuildings;
using UnityEngine;

namespace Selrolor.Zombicide.UI.DB.Trading
{
    public abstract class UIDbTradeBuildingLevelRequirement<T> : UITextView<T>
    {
        protected abstract Zombicide.Constants.ConstantsBuildings.Building GetRelatedBuilding();
        protected abstract ILevel GetNextLevel();

        protected UIDbTradeBuildingLevelRequirement()
        {
        }

        /// <summary>
        /// Backend data, or null until the manager exists and is initialized.
        /// </summary>
        protected BackendData Db
        {
            get
            {
                var instance = Singleton<BackendManager>.Instance;

                return instance != null && instance.IsInitialized ? instance.Data : null;
            }
        }

        protected bool IsDbInitialized
        {
            get
            {
                var instance = Singleton<BackendManager>.Instance;

                return instance != null && instance.IsInitialized;
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            if (UIText != null)
            {
                bool isLabelVisible = false;

                if(Data != null)
                {
                    ILevel nextLevel = GetNextLevel();
                    // Needs BackendManager.Instance and its Data here, because they are read
                    // directly rather than through the null-checked Db.
                    IBackendBuilding building = BackendHelpers.GetValueSafely(Singleton<BackendManager>.Instance.Data.Buildings, GetBuildingId(GetRelatedBuilding()), null);
                    IBackendBuildingLevelUpdatable buildingUpdatableLevel = building?.Level as IBackendBuildingLevelUpdatable;

                    IList<IBackendBuildingLevelUpdate> allUpdates = buildingUpdatableLevel?.AllUpdates;

                    if (nextLevel != null && allUpdates != null)
                    {
                        for (int i = 0; i < allUpdates.Count; i++)
                        {
                            IBackendBuildingLevelUpdate update = allUpdates[i];

                            // Takes the first update, in list order, whose level limit covers the
                            // next level. Example: limits 5 and 10 with numbers 1 and 2; a next
                            // level of 7 skips the first update and requires building level 2.
                            if (nextLevel.Number <= update.RealatedLevelLimit)
                            {
                                int requiredLevel = update.Number;
                                string buildingName = LocalizationManager.Localize(BackendHelpers.GetStringSafely(building.Properties, "loc_name"), building.StaticInfo.Name);

                                UIText.Format(requiredLevel, buildingName);

                                // In that example, a building already at level 2 hides the label,
                                // while one at level 1 shows it.
                                isLabelVisible = requiredLevel > buildingUpdatableLevel.Number;

                                break;
                            }
                        }
                    }
                }

                // The label stays hidden when Data is null, no level or updates exist, or no
                // update covers the next level.
                UIText.enabled = isLabelVisible;
            }
        }
    }
}
