/*
 * Lets the player switch between the left-hand and right-hand weapon cards during a dice roll.
 * SetWeaponSelection highlights the card holding the initial weapon, enables each card according
 * to ActionWeaponsInfo, hooks both cards' click events and raises OnWeaponSelected once with the
 * initial weapon. Clicking a different weapon moves the highlight and raises the event again.
 * DisableSelection freezes the cards while dice roll, and Clear resets them and unhooks the
 * clicks. Each SetWeaponSelection should therefore be matched by a Clear, or the click handlers
 * stack up.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Characters
{
    public class DiceRollingWeaponSelection
    {
        private readonly UIIngameWeaponCard leftHandCard;
        private readonly UIIngameWeaponCard rightHandCard;
        private IBoardCharacter character;
        private Hand usedHand;

        public event System.Action<IBoardWeapon> OnWeaponSelected;
        public IBoardWeapon SelectedWeapon { get; private set; }

        public DiceRollingWeaponSelection()
        {
            // The two card components are looked up once here and reused for every roll.
            UICharacterHandsController handsController = UIManager.Instance.CharacterUI.CharacterHands;

            leftHandCard = handsController.LeftHandWeaponCard.GetComponent<UIIngameWeaponCard>();
            rightHandCard = handsController.RightHandWeaponCard.GetComponent<UIIngameWeaponCard>();
        }

        public void SetWeaponSelection(IBoardWeapon inititalWeapon, IBoardCharacter character, ActionsInfo.ActionWeaponsInfo itemInfo, ActionType actionType)
        {
            SelectedWeapon = inititalWeapon;
            this.character = character;
            SetSelectedWeapons();

            leftHandCard.SetChoisePossible(itemInfo.FirstWeaponPossible);
            rightHandCard.SetChoisePossible(itemInfo.SecondWeaponPossible);

            leftHandCard.OnWeaponClicked += WeaponCardSelected;
            rightHandCard.OnWeaponClicked += WeaponCardSelected;
            OnWeaponSelected?.Invoke(SelectedWeapon);
        }

        public void DisableSelection()
        {
            leftHandCard.SetNotInteractable();
            rightHandCard.SetNotInteractable();
        }

        public void Clear()
        {
            leftHandCard.ResetToDefault();
            rightHandCard.ResetToDefault();
            leftHandCard.OnWeaponClicked -= WeaponCardSelected;
            rightHandCard.OnWeaponClicked -= WeaponCardSelected;
        }

        private void SetSelectedWeapons()
        {
            // Any weapon that is not in the left hand highlights the right card.
            bool firstWeaponSelected = character.Hands.LeftHandWeapon == SelectedWeapon;

            if (firstWeaponSelected)
            {
                leftHandCard.SetSelected();
                rightHandCard.SetUnselected();
            }
            else
            {
                rightHandCard.SetSelected();
                leftHandCard.SetUnselected();
            }
        }

        private void WeaponCardSelected(IBoardWeapon weapon)
        {
            // Clicking the weapon that is already selected raises no event.
            if (weapon == SelectedWeapon)
            {
                return;
            }

            SelectedWeapon = weapon;
            SetSelectedWeapons();
            OnWeaponSelected?.Invoke(SelectedWeapon);
        }
    }
}
