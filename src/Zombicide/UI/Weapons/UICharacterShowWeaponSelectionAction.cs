/*
 * Opens the weapon selection for the bound character and the hand set in the inspector, through
 * the character_weapon_selection window's UIWeaponSelection. If the window manager, window,
 * component or character is missing, nothing is shown.
 */
namespace Selrolor.Zombicide.UI.Weapons
{
    using Selrolor.Zombicide.Backend.Types;
    using UnityEngine;

    public class UICharacterShowWeaponSelectionAction : UIAction<ICharacter>
    {
        [SerializeField]
        private Hand hand;

        protected override void Execution()
        {
            var instance = UIWindowsManager.Instance;
            UIWindowComponent target = null != instance ? instance.GetWindow(UIWindowID.character_weapon_selection) : null;
            UIWeaponSelection selection = null != target ? target.GetComponent<UIWeaponSelection>() : null;
            if (null == selection || Data == null)
            {
                return;
            }

            selection.Show(hand, Data);
        }
    }
}
