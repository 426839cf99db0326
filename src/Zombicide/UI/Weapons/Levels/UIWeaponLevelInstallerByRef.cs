/*
 * On every refresh, passes its own weapon level to each IUIWeaponLevel component found under a
 * target GameObject, and the static overloads let other classes do the same.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public sealed class UIWeaponLevelInstallerByRef : UIWeaponLevel
    {
        public override void Refresh()
        {
            base.Refresh();

            InstallInChildren(this, WeaponLevel);
        }

        public static void InstallInChildren(GameObject target, IWeaponLevel weaponLevel)
        {
            // Passing true includes components on inactive children as well.
            var components = target.GetComponentsInChildren<IUIWeaponLevel>(true);

            // Each component also gets an explicit Refresh, because a setter may skip its own
            // refresh when the level it receives has not changed.
            for (int i = components.Length - 1; i >= 0; i--)
            {
                components[i].WeaponLevel = weaponLevel;
                components[i].Refresh();
            }
        }

        public static void InstallInChildren(Component target, IWeaponLevel weaponLevel)
        {
            InstallInChildren(target.gameObject, weaponLevel);
        }
    }
}
