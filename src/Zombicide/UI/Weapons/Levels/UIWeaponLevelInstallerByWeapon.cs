/*
 * Takes a weapon and follows it to its current level, then listens to that level's change events.
 * It pushes the level to descendant views through both installers, and finally refreshes every
 * IWeaponLevel text view below it.
 */
using Selrolor.Zombicide.Backend.Types;
using System.ComponentModel;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelInstallerByWeapon : UIPropertyChangedNotifiable, IUIWeapon
    {
        private IWeaponLevel weaponLevel;
        private IWeapon _weapon;

        public IWeapon Weapon
        {
            get
            {
                return _weapon;
            }

            set
            {
                if (_weapon != value)
                {
                    _weapon = value;
                    Refresh();
                }
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            // Without a weapon, the previously installed level and sender stay in place.
            if (_weapon == null)
                return;

            // The level is read again on every refresh, so a weapon whose Level changes gets the
            // new level on the next refresh.
            weaponLevel = _weapon.Level;
            TargetSender = weaponLevel as INotifyPropertyChanged;

            UIWeaponLevelInstallerByRef.InstallInChildren(this, weaponLevel);
            UIWeaponLevelInstaller.InstallInChildren(this, weaponLevel);

            // Text views are refreshed once more after installation, including inactive ones.
            var components = GetComponentsInChildren<UITextView<IWeaponLevel>>(true);

            for (int i = components.Length - 1; i >= 0; i--)
            {
                components[i].Refresh();
            }
        }
    }
}
