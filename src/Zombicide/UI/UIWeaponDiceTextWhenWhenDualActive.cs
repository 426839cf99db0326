/*
 * Text-only variant of the dual-weapon dice display. It writes the weapon's dice count, doubled
 * when the parent hands controller has dual weapons activated, and changes no colors.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Ingame.UI;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIWeaponDiceTextWhenWhenDualActive : UIWeapon
    {
        [SerializeField]
        private UICharacterHandsController handItems;
        [SerializeField]
        private Text _diceText;

        public override void Refresh()
        {
            base.Refresh();

            // The controller lookup happens only when a text target exists, so without text a
            // refresh does nothing.
            if(_diceText != null)
            {
                if(handItems == null)
                {
                    handItems = GetComponentInParent<UICharacterHandsController>();
                }
                
                var isDualWeaponActive = handItems != null && handItems.IsDualWeaponActivated;
                var dualMultiplier = isDualWeaponActive ? 2 : 1;

                // Example: Dice 2 gives "4" when dual is active and "2" otherwise; with no weapon
                // the text is empty.
                _diceText.text = Weapon != null ? (Weapon.Level.Stats.Dice * dualMultiplier).ToString() : string.Empty;
            }
        }

        private void Awake()
        {
            if (null == _diceText)
            {
                _diceText = GetComponentInChildren<Text>();
            }
        }
    }
}
