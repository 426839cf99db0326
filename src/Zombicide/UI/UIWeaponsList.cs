/*
 * Shows the WeaponsList array as a pool of item views. Refresh reuses existing items in order,
 * instantiates more from the slot when the array is longer, and hides the surplus. Dispose clears
 * and hides every item without destroying any. Each newly created item's callback goes to
 * OnSelected, which hands the chosen weapon view to the onSelection command.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Types;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
	public class UIWeaponsList : MonoBehaviour, IUIWeaponsList, IWeaponsList, IUIRefreshable, IDisposable
	{
		[SerializeField] private UIWeaponsListCommand onSelection;
		[SerializeField] private InstantiationSlot uiWeaponSlot;
		/// <summary>
		/// Pooled item transforms; entries become null when their objects are destroyed, and both
		/// Refresh and Dispose drop those.
		/// </summary>
		[SerializeField] private readonly List<Transform> uiWeaponsItems = new List<Transform>();

		public virtual IWeapon[] WeaponsList { get; set; }

		public virtual void Dispose()
		{
			// The loop runs backwards so that RemoveAt does not shift entries still to be visited.
			for (int i = uiWeaponsItems.Count - 1; i >= 0; i--)
			{
				Transform transform = uiWeaponsItems[i];
				if (null != transform)
				{
					IUIWeapon component = (IUIWeapon)transform.GetComponent<IUIWeapon>();
					if (component != null)
					{
						component.Weapon = null;
						component.Refresh();
					}
					transform.gameObject.SetActive(false);
				}
				else
				{
					uiWeaponsItems.RemoveAt(i);
				}
			}
		}

		public virtual void Refresh()
		{
			for (int i = uiWeaponsItems.Count - 1; i >= 0; i--)
			{
				if (null == uiWeaponsItems[i])
				{
					uiWeaponsItems.RemoveAt(i);
				}
			}
			IWeapon[] weaponsList = WeaponsList;
			// WeaponsList must be set before this point; Start only calls Refresh for a non-empty
			// list.
			for (int j = 0; j < weaponsList.Length; j++)
			{
				Transform transform = (j < uiWeaponsItems.Count) ? uiWeaponsItems[j] : null;
				if (transform != null)
				{
					transform.gameObject.SetActive(true);
				}
				else
				{
					// Only newly created items subscribe to the callback, so reused items are
					// never subscribed twice.
					transform = uiWeaponSlot.Instantiate();
					IUICallback component = (IUICallback)transform.GetComponent<IUICallback>();
					if (component != null)
					{
						component.OnExecute += OnSelected;
					}
					uiWeaponsItems.Add(transform);
				}
				if (null != transform)
				{
					var uiWeapon = (IUIWeapon)transform.GetComponent<IUIWeapon>();
					if (uiWeapon != null)
					{
						uiWeapon.Weapon = weaponsList[j];
						uiWeapon.Refresh();
					}
				}
			}
			// Example: with 3 weapons and 5 pooled items, items 0 to 2 are filled and items 3 and
			// 4 are hidden.
			for (int k = weaponsList.Length; k < uiWeaponsItems.Count; k++)
			{
				uiWeaponsItems[k].gameObject.SetActive(false);
			}
		}

		private void OnSelected(IUICallback source)
		{
			UnityEngine.Component component = source as UnityEngine.Component;
			if (null == component)
			{
				return;
			}
			var uiWeapon = (IUIWeapon)component.GetComponent<IUIWeapon>();
			if (uiWeapon == null)
			{
				return;
			}
			if (null != onSelection)
			{
				onSelection.Execute(this, uiWeapon);
			}
		}

		private void Start()
		{
			if (WeaponsList != null && WeaponsList.Length != 0)
			{
				Refresh();
			}
		}
	}
}
