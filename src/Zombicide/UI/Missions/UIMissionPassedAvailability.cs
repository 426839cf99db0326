/*
 * Available once the installed mission is passed, or in every case when progress restrictions are
 * disabled in Parameters.
 */
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionPassedAvailability : UIAvailability<IBackendMission>
	{
		protected override bool GetAvailability()
		{
			if (Parameters.DisabledMissionsProgressRestrictions)
				return true;

			return Data != null && Data.IsMissionPassed;
		}
	}
}
