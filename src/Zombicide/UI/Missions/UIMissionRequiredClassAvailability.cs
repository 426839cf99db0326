/*
 * Available only when installed mission info names a required class; false when there is no data.
 */
using Selrolor.Zombicide.Backend.Missions;

namespace Selrolor.Zombicide.UI.Missions
{
	public class UIMissionRequiredClassAvailability : UIAvailability<IBackendMissionStaticInfo>
	{
		protected override bool GetAvailability()
		{
			return Data != null && Data.RequredClass != null;
		}
	}
}
