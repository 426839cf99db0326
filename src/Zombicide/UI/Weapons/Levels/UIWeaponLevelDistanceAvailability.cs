/*
 * Shows a weapon level as improvable in distance when its next update raises either the maximum or
 * the minimum range; with no next update it is not.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
	public class UIWeaponLevelDistanceAvailability : UIAvailability<IWeaponLevel>
	{
		protected override bool GetAvailability()
		{
			if (Data == null)
			{
				return false;
			}

			var level = Data as IWeaponLevelUpdatable;
			var updatable = level != null ? level.NextUpdate : null;
			return updatable != null
				? (updatable.Stats.MaxRange > Data.Stats.MaxRange || updatable.Stats.MinRange > Data.Stats.MinRange) : false;
		}
	}
}
