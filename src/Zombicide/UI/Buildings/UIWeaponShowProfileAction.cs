/*
 * Button action that opens the weapon profile window and then hands the action's weapon to the
 * weapon containers inside that window.
 */
namespace Selrolor.Zombicide.UI.Buildings
{
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponShowProfileAction : UIAction<IWeapon>
    {
        protected override void Execution()
        {
            var instance = UIWindowsManager.Instance;
            UIWindowComponent target = null != instance ? instance.GetWindow(UIWindowID.weapon_profile) : null;
            // A missing window manager or window ends the action silently.
            if (null == target)
            {
                return;
            }

            target.Open();
            // The weapon is installed after Open, the reverse order of the level-up popup action.
            UIContainer<IWeapon>.InstallInChildren(target, Data);
        }
    }
}
