/*
 * Available only when an installed mission reports that it was passed perfectly.
 */
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionPassedPerfectlyAvailability : UIAvailability<IBackendMission>
	{
		protected override bool GetAvailability()
		{
			return Data != null && Data.IsMissionPassedPerfectly;
		}
	}
}
