/*
 * Shows a weapon level as improvable in dice when its next update has a higher Dice count; with no
 * next update it is not.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
	public class UIWeaponLevelDiceAvailability : UIAvailability<IWeaponLevel>
	{
		protected override bool GetAvailability()
		{
			if (Data == null)
			{
				return false;
			}

			var level = Data as IWeaponLevelUpdatable;
			var updatable = level != null ? level.NextUpdate : null;
			return updatable != null ? updatable.Stats.Dice > Data.Stats.Dice : false;
		}
	}
}
