/*
 * When triggered with a mission installed, asks the backend team to define its members for that
 * mission; without a mission or backend manager it does nothing.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionDefineTeamAction : UIAction<IBackendMission>
	{
		protected override void Execution()
		{
			if (Data == null)
			{
				return;
			}
			BackendManager backendManager = BackendManager.Instance;
			if (null == backendManager)
			{
				return;
			}
			backendManager.Data.Team.DefineMissionTeam(Data);
		}
	}
}
