/*
 * Catalog and collection of weapons with property change notification and access to weapon
 * settings; it splits weapons into hidden and unhidden sets, resolves the weapons produced by an
 * inventory change asynchronously through a promise, and builds a temporary weapon from a weapon
 * level id.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Inventories;
using Selrolor.Zombicide.Backend.Types;
using RSG;

namespace Selrolor.Zombicide.Backend.Weapons
{
	public interface IBackendWeaponsCatalog : IBackendCatalogGeneric<IWeapon>, ICollection<IWeapon>, INotifyPropertyChanged
	{
		int Count { get; }
		IBackendWeaponsSettings Settings { get; }

		ICollection<IWeapon> GetHidedWeapons();
		ICollection<IWeapon> GetUnhidedWeapons();
		IPromise<ICollection<IWeapon>> GetWeaponsFromInventoryOperation(IBackendInventoryChanges inventoryOperation);
		IWeapon GetTemporaryWeapon(string weaponLevelId);
	}
}
