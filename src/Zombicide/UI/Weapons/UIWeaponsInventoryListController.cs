/*
 * Supplies the weapon inventory list in display order and reacts to its rows. Enumeration drops
 * null weapons, applies the optional class filter, then sorts. Each new row gets the weapon, its
 * level and its static info installed. Selecting a row opens the weapon profile window with that
 * weapon. Changing the filter raises a change with an empty property name, which by convention
 * means all properties changed.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Weapons;
using Selrolor.Zombicide.UI.DataSets;
using Selrolor.Zombicide.UI.Lists;

namespace Selrolor.Zombicide.UI.Weapons
{
	public class UIWeaponsInventoryListController : UIDataSetController<IWeapon>
		{
			private string filterClassId;

			public override IEnumerator GetEnumerator()
			{
				if (Data != null)
				{
					// Each OrderBy call sorts again from scratch, and because LINQ sorting is
					// stable the last key is the primary one. The final order is fire power
					// descending, with ties broken by name ascending, then rarity descending, then
					// level number descending.
					return Data
							.Where(weapon => weapon != null)
							.Where(weapon => string.IsNullOrEmpty(filterClassId) || (weapon.StaticInfo != null && weapon.StaticInfo.Class != null && string.Equals(weapon.StaticInfo.Class.Id, filterClassId)))
							.OrderByDescending(weapon => (weapon.Level != null ? weapon.Level.Number : default(int)))
							.OrderByDescending(weapon => (weapon.StaticInfo != null && weapon.StaticInfo.Rarity != null ? weapon.StaticInfo.Rarity.Rarity : default(Zombicide.Constants.ConstantsRarities.Rarities)))
							.OrderBy(weapon => (weapon.StaticInfo != null ? weapon.StaticInfo.Name : default(string)))
							.OrderByDescending(Ingame.FirePowerHelper.WeaponFirePower)
							.GetEnumerator();
				}
			
				// Without data, the base enumeration is used.
				return base.GetEnumerator();
			}

			public override void OnElementAction(IUIDataSetElementAction action)
			{
				base.OnElementAction(action);

				var selectAction = action as UIListItemSelectAction;
				if (selectAction == null)
				{
					return;
				}

				var windowsManager = UIWindowsManager.Instance;
				var window = windowsManager != null ? windowsManager.GetWindow(UIWindowID.weapon_profile) : null;

				var data = selectAction.Data.Data as IWeapon;

				if (null == window)
				{
					return;
				}

				window.Open();
				UIContainer<IWeapon>.InstallInChildren(window, data);
			}

			public override void OnElementInstantiate(IUIDataSetElementView view)
			{
				base.OnElementInstantiate(view);

				var data = view.Data as IWeapon;

				UIContainer<IWeapon>.InstallInChildren(view.Instance, data);
				UIContainer<IWeaponLevel>.InstallInChildren(view.Instance, data != null ? data.Level : null);
				UIContainer<IWeaponStaticInfo>.InstallInChildren(view.Instance, data != null ? data.StaticInfo : null);
			}

			/// <summary>
			/// Setting the same id again does nothing and raises no change.
			/// </summary>
			public void SetClassIdFilter(string classId)
			{
				if (string.Equals(filterClassId, classId))
				{
					return;
				}

				filterClassId = classId;
				NotifyPropertyChanged(string.Empty);
			}
		}
}
