/*
 * Supplies the base class icon with the mission's required class, or null when no mission info is
 * installed.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Types;


namespace Selrolor.Zombicide.UI.Characters
{
	public class UIMissionRequiredClassIcon : UIClassIcon<IBackendMissionStaticInfo>
	{
		protected override IClass GetClass()
		{
			return Data != null ? Data.RequredClass : null;
		}
	}
}
