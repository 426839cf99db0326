/*
 * Counts how many unhidden weapons can be upgraded now with regular trading, for a notification
 * bubble, optionally limited to one class. A weapon counts when its level is updatable and not
 * already the last level, and its update state reports both funds and requirements as met.
 * Installing the catalog registers every weapon level and the workshop level as change senders,
 * and subscribes to inventory changes. Uninstalling removes all senders and the inventory handler.
 * An inventory change refreshes the count only when it involves a currency in the standard group.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.Weapons;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Weapons
{
	public class UIWeaponsUpdatesCountView : UINotificationBubbleView<IBackendWeaponsCatalog>
	{
		[SerializeField]
		private bool _filterByClass;

		[SerializeField]
		private ConstantsClasses.Classes _class;

		protected override int GetNotificationNumber()
		{
			var updatesCount = 0;

			if (Data == null)
			{
				return updatesCount;
			}

			var weapons = Data.GetUnhidedWeapons();
			foreach (var weapon in weapons)
			{
				if (_filterByClass && weapon.StaticInfo.Class.Class != _class)
				{
					continue;
				}

				var level = weapon.Level as IWeaponLevelUpdatable;
				if (level == null)
				{
					continue;
				}

				var state = level.GetUpdatePossibilityState(TradeMode.Regular);
                // Weapons already at the last level of their update range are skipped whatever
                // their update state reports.
                if (level.Number == level.UpdateRange.LastLevel)
                {
                    continue;
                }
				if (state.IsFundsAvailable && state.IsSatisfiesRequirements)
				{
					updatesCount++;
				}
			}

			return updatesCount;
		}

		protected override void OnInstall(IBackendWeaponsCatalog value)
		{
			base.OnInstall(value);
			if (value == null)
			{
				return;
			}

			var weapons = value.GetUnhidedWeapons();
			foreach (var weapon in weapons)
			{
				if (weapon != null)
				{
					AddSender(weapon.Level);
				}
			}

			var backendManager = Singleton<BackendManager>.Instance;
			var workshopId = ConstantsBuildings.GetBuildingId(ConstantsBuildings.Building.workshop);
			var workshop = backendManager != null
				? backendManager.Data.Buildings.GetValueSafely(workshopId) : null;

			if (workshop != null)
			{
				AddSender(workshop.Level);
			}

			var inventory = backendManager != null ? backendManager.Data.Inventory : null;
			if (inventory != null)
			{
				inventory.InventoryChanged += OnInventoryChanged;
			}
		}

		protected override void OnUninstall(IBackendWeaponsCatalog value)
		{
			base.OnUninstall(value);
			if (value == null)
			{
				return;
			}

			RemoveAllSenders();

			var backendManager = Singleton<BackendManager>.Instance;
			var inventory = backendManager != null ? backendManager.Data.Inventory : null;
			if (inventory != null)
			{
				inventory.InventoryChanged -= OnInventoryChanged;
			}
		}

		private void OnInventoryChanged(IBackendInventoryChanges changes)
		{
			var backendManager = Singleton<BackendManager>.Instance;
			if (null == backendManager)
			{
				return;
			}

			foreach (var change in changes)
			{
				var currency = backendManager.Data.Currencies.GetValueSafely(change.CatalogItem.Id);
				if (currency != null && currency.Group == ConstantsCurrencies.Groups.Standard)
				{
					Refresh();
					// One matching change is enough, so the remaining changes are not checked.
					break;
				}
			}
		}
	}
}
