/*
 * Property-availability component that also carries a weapon reference through IUIWeapon's
 * settable property.
 */
namespace Selrolor.Zombicide.UI
{
	using Selrolor.Zombicide.Backend.Types;

	public class UIWeaponPropertyAvalability : UIPropertyAvailability, IUIWeapon
	{
		public virtual IWeapon Weapon
		{
			get;
			set;
		}
	}
}
