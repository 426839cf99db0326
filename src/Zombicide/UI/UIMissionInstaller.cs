/*
 * After the base refresh, also installs the mission's static info into its children, or null when
 * no mission is set.
 */
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI
{
	public class UIMissionInstaller : UIInstaller<IBackendMission>
	{
		public override void Refresh()
		{
			base.Refresh();
			UIContainer<IBackendMissionStaticInfo>.InstallInChildren(this, Data != null ? Data.StaticInfo : null);
		}
	}
}
