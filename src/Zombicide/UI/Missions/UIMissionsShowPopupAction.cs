/*
 * Opens the mission profile window and installs the mission and its static info into its children.
 * A missing window manager, window or mission makes it do nothing.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionsShowPopupAction : UIAction<IBackendMission>
	{
		protected override void Execution()
		{
			UIWindowsManager manager = UIWindowsManager.Instance;
			// Reads the singleton once and falls back to a null window when there is no manager.
			UIWindowComponent windowToBeOpened = null != manager ? manager.GetWindow(UIWindowID.mission_profile) : null;
			if (Data == null || null == windowToBeOpened)
			{
				return;
			}

			windowToBeOpened.Open();

			UIContainer<IBackendMission>.InstallInChildren(windowToBeOpened, Data);
			UIContainer<IBackendMissionStaticInfo>.InstallInChildren(windowToBeOpened, Data.StaticInfo);
		}
	}
}
