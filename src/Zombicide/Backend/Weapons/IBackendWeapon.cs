/*
 * A backend weapon with change notification whose Level is redeclared as the updatable, sellable
 * level type.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Weapons
{
	public interface IBackendWeapon : IId, IInitializable, INotifyPropertyChanged, IWeapon
	{
		IWeaponLevelUpdatable Level { get; }
	}
}
