/*
 * Opens the building profile window through UIWindowsManager and installs this action's building
 * into the window's children; nothing happens when the manager or the window is missing.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIBuildingShowProfileAction : UIAction<IBackendBuilding>
    {
        public UIBuildingShowProfileAction() : base() { }

        protected override void Execution()
        {
            var manager = UIWindowsManager.Instance;
            var windowComponent = manager != null ? manager.GetWindow(UIWindowID.building_profile) : null;
            if (null == windowComponent)
            {
                return;
            }

            windowComponent.Open();
            UIContainer<IBackendBuilding>.InstallInChildren(windowComponent, Data);
        }
    }
}
