/*
 * Available only when installed mission info requires an open door; false when there is no data.
 */
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionRequireDoorOpenAvailability : UIAvailability<IBackendMissionStaticInfo>
	{
		protected override bool GetAvailability()
		{
			return Data != null && Data.RequiredOpenDoor;
		}
	}
}
