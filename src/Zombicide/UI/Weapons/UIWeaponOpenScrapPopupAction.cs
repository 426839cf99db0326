/*
 * Opens the scrap-weapon confirmation window and then installs the action's weapon into the weapon
 * containers inside it; if no window manager or window is found, nothing happens.
 */
namespace Selrolor.Zombicide.UI.Weapons
{
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponOpenScrapPopupAction : UIAction<IWeapon>
    {
        protected override void Execution()
        {
            var instance = UIWindowsManager.Instance;
            UIWindowComponent target = null != instance ? instance.GetWindow(UIWindowID.trading_scrap_weapon_confirm) : null;
            if (null == target)
            {
                return;
            }
            
            target.Open();
            UIContainer<IWeapon>.InstallInChildren(target, Data);
        }
    }
}
