/*
 * When executed, pushes the weapon, its level and its static info into the matching containers
 * under the camp manager's workshop. A null weapon passes null for the level and for the info.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelInstallInBuildingAction : UIAction<IWeapon>
    {
        protected override void Execution()
        {
            UIContainer<IWeapon>.InstallInChildren(UICampManager.Instance.Workshop, Data);
            UIContainer<IWeaponLevel>.InstallInChildren(UICampManager.Instance.Workshop, Data?.Level);
            UIContainer<IWeaponStaticInfo>.InstallInChildren(UICampManager.Instance.Workshop, Data?.StaticInfo);
        }
    }
}
