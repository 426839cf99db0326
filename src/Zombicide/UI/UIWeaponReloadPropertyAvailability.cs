/*
 * Reports availability from the weapon level's Reload stat, and reports unavailable when no level
 * is installed.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI
{
	public class UIWeaponReloadPropertyAvailability : UIAvailability<IWeaponLevel>
	{
		protected override bool GetAvailability()
		{
			if (Data == null)
			{
				return false;
			}
			return Data.Stats.Reload;
		}
	}
}
