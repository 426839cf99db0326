/*
 * Looks up a building chosen in the inspector by its id in the backend data and installs it, its
 * level and its static info into child containers. Refresh is skipped until the database is
 * initialized.
 */
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI.Buildings
{
    public sealed class UIBuildingInstallerById : UIInstallerById<IBackendBuilding>
    {
        [SerializeField]
        private ConstantsBuildings.Building building;

        protected override string GetId()
        {
            return ConstantsBuildings.GetBuildingId(this.building);
        }

        public override void Refresh()
        {
            if (!IsDbInitialized)
            {
                return;
            }

            // An empty id or a building missing from the backend data logs an error and leaves the
            // children as they were.
            if (!string.IsNullOrEmpty(Id) && Singleton<BackendManager>.Instance.Data.Buildings.TryGetValue(Id, out IBackendBuilding data))
            {
                UIContainer<IBackendBuilding>.InstallInChildren(this, data);

                UIContainer<IBackendBuildingLevel>.InstallInChildren(this, data != null ? data.Level : null);
                UIContainer<IBackendBuildingStaticInfo>.InstallInChildren(this, data != null ? data.StaticInfo : null);
            }
            else
            {
                Debug.LogError("[UI] Selected unsupported building", this);
            }
        }
    }
}
