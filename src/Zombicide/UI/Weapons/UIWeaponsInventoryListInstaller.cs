/*
 * Once the backend database is initialized, installs the catalog's unhidden weapons into child
 * containers. The first successful refresh subscribes to the catalog's change events, so later
 * catalog changes refresh the list again. Dispose removes that subscription and clears the cached
 * catalog.
 */
using System.ComponentModel;
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Weapons;

namespace Selrolor.Zombicide.UI.Weapons
{
	public class UIWeaponsInventoryListInstaller : UIInstallerByBackend<IEnumerable<IWeapon>>
	{
		private IBackendWeaponsCatalog weapons;


		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			Refresh();
		}

		public override void Dispose()
		{
			if (weapons != null)
			{
				weapons.PropertyChanged -= OnPropertyChanged;
				weapons = null;
			}

			base.Dispose();
		}

		public override void Refresh()
		{
			if (!IsDbInitialized)
			{
				return;
			}

			if (weapons == null)
			{
				weapons = Db.Weapons;
				weapons.PropertyChanged += OnPropertyChanged;
			}

			UIContainer<IEnumerable<IWeapon>>.InstallInChildren(this, weapons.GetUnhidedWeapons());
		}
	}
}
