/*
 * Reports the weapon property as available only when the weapon has an updatable level whose next
 * update exists; a null weapon or a null level gives false.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI
{
    public class UIWeaponUpgradeAvailability : UIWeaponPropertyAvalability
    {
        protected override bool GetPropertyAvalability()
        {
            return Weapon != null && Weapon.Level != null && Weapon.Level is IWeaponLevelUpdatable && ((Weapon.Level as IWeaponLevelUpdatable).NextUpdate != null);
        }
    }
}
