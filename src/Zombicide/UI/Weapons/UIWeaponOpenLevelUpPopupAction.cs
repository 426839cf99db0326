/*
 * Opens the weapon level-up window for the action's weapon; if no window manager or window is
 * found, nothing happens.
 */
namespace Selrolor.Zombicide.UI.Weapons
{
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponOpenLevelUpPopupAction : UIAction<IWeapon>
    {
        protected override void Execution()
        {
            var instance = UIWindowsManager.Instance;
            UIWindowComponent target = null != instance ? instance.GetWindow(UIWindowID.weapon_level_up) : null;
            if (null == target)
            {
                return;
            }

            // The weapon is installed before Open, the reverse of the profile and scrap actions,
            // so the window already holds the weapon when it opens.
            UIContainer<IWeapon>.InstallInChildren(target, Data);
            target.Open();
        }
    }
}
