/*
 * After the base refresh, passes the building's current level and static info down to child
 * containers, or null for both when there is no building.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Buildings
{
    public sealed class UIBuildingInstaller : UIInstaller<IBackendBuilding>
    {
        public override void Refresh()
        {
            base.Refresh();

            UIContainer<IBackendBuildingLevel>.InstallInChildren(this, Data != null ? Data.Level : null);
            UIContainer<IBackendBuildingStaticInfo>.InstallInChildren(this, Data != null ? Data.StaticInfo : null);
        }
    }
}
