/*
 * Shows as available when the catalog has at least one unhidden weapon. When a class id filter is
 * set, only weapons of that class count. A null or empty filter matches any weapon. A weapon with
 * missing static info or class never matches a set filter. Setting the filter refreshes at once.
 */
using System.Linq;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Weapons;

namespace Selrolor.Zombicide.UI.Weapons
{
	public class UIWeaponsInventoryAnyWeaponAvailable : UIAvailability<IBackendWeaponsCatalog>
	{
		private string filterClassId;

		protected override bool GetAvailability()
		{
			if (Data == null)
			{
				return false;
			}

			var weapons = Data.GetUnhidedWeapons();

			var weaponsByClass = weapons.Any(weapon => (string.IsNullOrEmpty(filterClassId) || (weapon.StaticInfo != null && weapon.StaticInfo.Class != null && string.Equals(weapon.StaticInfo.Class.Id, filterClassId))));

			if (weaponsByClass == true)
			{
				return true;
			}
			return false;
		}

		public void SetClassIdFilter(string classId)
		{
			filterClassId = classId;
			Refresh();
		}
	}
}
