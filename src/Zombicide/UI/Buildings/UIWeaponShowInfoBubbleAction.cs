/*
 * Opens the weapon info bubble window through the windows manager, then installs the action's
 * weapon into the window's child views. When ignoreCharacter is set and the data is a character
 * weapon, its Weapon is installed instead of the character weapon itself.
 */
using Selrolor.Zombicide.Backend.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIWeaponShowInfoBubbleAction : UIAction<IWeapon>
    {
        /// <summary>
        /// When true, a character weapon is unwrapped to its Weapon before installing; plain
        /// weapons pass through unchanged.
        /// </summary>
        [SerializeField] private bool ignoreCharacter;

        protected override void Execution()
        {
            UIWindowsManager instance = UIWindowsManager.Instance;
            UIWindowComponent window = (null != instance) ? instance.GetWindow(Selrolor.Zombicide.UI.UIWindowID.weapon_info_bubble) : null;
            // Without a manager or a registered bubble window, nothing opens and nothing is
            // installed.
            if (null == window)
            {
                return;
            }
            window.Open();
            if (ignoreCharacter)
            {
                if (this.Data is ICharacterWeapon cw)
                    UIContainer<IWeapon>.InstallInChildren(window, cw.Weapon);
                else
                    UIContainer<IWeapon>.InstallInChildren(window, this.Data);
            }
            else
            {
                UIContainer<IWeapon>.InstallInChildren(window, this.Data);
            }
        }
    }
}
