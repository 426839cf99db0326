/*
 * Opens the mission team selection window and installs both the mission and its static info into
 * it, so views bound to either type show this mission. It does nothing without a window manager, a
 * mission or that window.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionShowTeamSelectionAction : UIAction<IBackendMission>
	{
		protected override void Execution()
		{
			if (null == UIWindowsManager.Instance)
			{
				return;
			}

			UIWindowComponent windowToBeOpened = UIWindowsManager.Instance.GetWindow(UIWindowID.mission_team_selection);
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
