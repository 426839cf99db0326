/*
 * Shows a weapon's dice count, with its icon and text tinted the boosted color and the count
 * doubled when the parent hands controller reports dual weapons active; otherwise the plain count
 * appears in white. Awake fills any unassigned icon or text reference with the first matching
 * component on this object or its children.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Ingame.UI;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIWeaponDiceStatWhenDualActive : UIWeapon
    {
        [SerializeField]
        private UICharacterHandsController handItems;
        [SerializeField]
        private Graphic _diceIcon;
        [SerializeField]
        private Text _diceText;

        public override void Refresh()
        {
            base.Refresh();

            // The controller is looked up in the parents on first use and then cached; while none
            // is found, the lookup repeats on every refresh.
            if(handItems == null)
            {
                handItems = GetComponentInParent<UICharacterHandsController>();
            }
            
            var isDualWeaponActive = handItems != null && handItems.IsDualWeaponActivated;
            var dualMultiplier = isDualWeaponActive ? 2 : 1;

            if(_diceIcon != null)
            {
                _diceIcon.color = isDualWeaponActive ? UIWeaponHelper.STAT_BOOSTED_COLOR : Color.white;
            }

            if(_diceText != null)
            {
                // Example: Dice 3 shows "6" when dual is active and "3" otherwise; with no weapon
                // the text is cleared but still recolored.
                _diceText.text = Weapon != null ? (Weapon.Level.Stats.Dice * dualMultiplier).ToString() : string.Empty;
                _diceText.color = isDualWeaponActive ? UIWeaponHelper.STAT_BOOSTED_COLOR : Color.white;
            }
        }

        private void Awake()
        {
            if(null == _diceIcon)
            {
                _diceIcon = GetComponentInChildren<Graphic>();
            }

            if(null == _diceText)
            {
                _diceText = GetComponentInChildren<Text>();
            }
        }
    }
}
