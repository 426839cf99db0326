/*
 * Displays the current character's left and right hand weapons as two weapon cards and lets a
 * click on a card toggle combat mode with that weapon. Awake builds both cards from one prefab
 * under their holders and waits for the board's game start to subscribe to character selection and
 * turn state changes, each of which rebuilds the display. Refresh hides the panel when no
 * character is selected, otherwise shows only holders with a weapon, narrows to one holder when
 * dual wielding is active, and pushes the weapon data into each holder's children through
 * UIContainer.
 */
using UnityEngine;

using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Backend.Characters;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Ingame.UI
{
	[RequireComponent(typeof(UIElementMoveShowHideEffect))]
	public class UICharacterHandsController : MonoBehaviour
	{
		[SerializeField]
		Transform uiLeftHandWeaponHolder;
		[SerializeField]
		Transform uiRightHandWeaponHolder;
		[SerializeField]
		UIIngameWeaponCard uiIngameWeaponCardPrefab;

		UIElementMoveShowHideEffect showHideEffect;
		BoardGameController boardCobtroller;

		public UIIngameWeaponCard LeftHandWeaponCard { get; private set; }

		public UIIngameWeaponCard RightHandWeaponCard { get; private set; }

		public bool IsDualWeaponActivated { get; private set; }

		private void Awake ()
		{
			LeftHandWeaponCard = CreateWeaponCard (Hand.Left, uiLeftHandWeaponHolder);
			RightHandWeaponCard = CreateWeaponCard (Hand.Right, uiRightHandWeaponHolder);
			LeftHandWeaponCard.OnWeaponClicked += WeaponCardClicked;
			RightHandWeaponCard.OnWeaponClicked += WeaponCardClicked;
			showHideEffect = GetComponent<UIElementMoveShowHideEffect>();
			boardCobtroller = BoardGameController.Instance;
			// BoardGameController.Instance must exist by this Awake, and BoardPlayerTurn is only
			// touched after OnGameStart fires.
			boardCobtroller.OnGameStart += SubscribeEvents;
	    }
		
		private void SubscribeEvents() {
			boardCobtroller.BoardPlayerTurn.OnNewCharacterSelected += Refresh;
			boardCobtroller.BoardPlayerTurn.OnTurnStateChanged += Refresh;
	    }
		
		private void Refresh ()
		{
			// Selection highlights are cleared on each refresh, so a new character or turn state
			// starts with no card marked selected.
			LeftHandWeaponCard.SetUnselected();
			RightHandWeaponCard.SetUnselected();
			var character = boardCobtroller.BoardPlayerTurn.CurrentCharacter;
			if (null == character)
			{
				showHideEffect.Hide();
				return;
			}
			showHideEffect.Show();
			var leftWeapon = character.Hands.LeftHandWeapon as IBoardWeapon;
			var rightWeapon = character.Hands.RightHandWeapon as IBoardWeapon;
			// Holders without a board weapon are hidden; CheckDualState may then override both
			// visibilities.
			uiLeftHandWeaponHolder.gameObject.SetActive(leftWeapon != null);
			uiRightHandWeaponHolder.gameObject.SetActive(rightWeapon != null);
			// Must follow the SetActive calls above: when dual is active it overrides them so only
			// the holder of the hand reported by UsedHandWhenDualActive stays visible.
			CheckDualState(character);
			// Both hands are installed even when empty, so a null weapon pushes null data into
			// that holder's views.
			InstallHandWepaon (leftWeapon, Hand.Left, character, uiLeftHandWeaponHolder);
			InstallHandWepaon (rightWeapon, Hand.Right, character, uiRightHandWeaponHolder);
		}
		
		/// <summary>
		/// Clicks count only during the player turn in combat or move mode. Clicking the weapon
		/// already in use clears both highlights and exits combat mode; any other weapon enters
		/// combat mode with it and highlights the card of the hand holding it.
		/// </summary>
		private void WeaponCardClicked(IBoardWeapon weapon) {
			if (GameTurn.PlayerTurn != boardCobtroller.GameTurn) {
				return;
			}
			if (PlayerTurnState.CombatMode != boardCobtroller.BoardPlayerTurn.TurnState 
				&& PlayerTurnState.MoveMode != boardCobtroller.BoardPlayerTurn.TurnState) {
				return;
			}
			if (boardCobtroller.BoardPlayerTurn.CurrentWeapon == weapon) {
				LeftHandWeaponCard.SetUnselected();
				RightHandWeaponCard.SetUnselected();
				boardCobtroller.BoardPlayerTurn.ExitCombatMode();
				return;
			}
			boardCobtroller.BoardPlayerTurn.EnterCombatMode(weapon);
			var character = boardCobtroller.BoardPlayerTurn.CurrentCharacter;
			// Any weapon not found in the left hand is highlighted as the right one; if the same
			// weapon object sits in both hands, the left card wins.
			bool isLeftHandWeapon = character.Hands.LeftHandWeapon == weapon; 
			if (isLeftHandWeapon)
			{
				LeftHandWeaponCard.SetSelected();
				RightHandWeaponCard.SetUnselected();
			}
			else
			{
				LeftHandWeaponCard.SetUnselected();
				RightHandWeaponCard.SetSelected();
			}
		}
		
		private void CheckDualState(BoardCharacter character) {
			IsDualWeaponActivated = WeaponWithSkillsHelper.IsDualActive(character);
			if (!IsDualWeaponActivated) {
				return;
			}
			Hand usedHand = WeaponWithSkillsHelper.UsedHandWhenDualActive(character);
			 
			bool isLeftUsed = Hand.Left == usedHand;
			uiLeftHandWeaponHolder.gameObject.SetActive(isLeftUsed);
			uiRightHandWeaponHolder.gameObject.SetActive(!isLeftUsed);
		}
		
		/// <summary>
		/// Left cards get pivot and anchors at (0,0), the holder's bottom-left corner, right cards
		/// at (0,1), its top-left, and both are then placed at the holder's local origin.
		/// </summary>
		private UIIngameWeaponCard CreateWeaponCard(Hand hand, Transform holder) {
			// worldPositionStays false keeps the prefab's local layout relative to the holder.
			UIIngameWeaponCard weaponCard = UnityEngine.Object.Instantiate(uiIngameWeaponCardPrefab, holder, false);
			RectTransform rectTransform = weaponCard.GetComponent<RectTransform>();
			rectTransform.pivot = Hand.Left == hand ? new Vector2(0,0) : new Vector2(0,1);
			rectTransform.anchorMax = Hand.Left == hand ? new Vector2(0,0) : new Vector2(0,1);
			rectTransform.anchorMin = Hand.Left == hand ? new Vector2(0,0) : new Vector2(0,1);
			rectTransform.localPosition = Vector3.zero;
			return weaponCard;
		}
		
		private void InstallHandWepaon(IBoardWeapon wapon, Hand hand, BoardCharacter character, Transform traget) {
			// One BackendCharacterWeapon wraps weapon, character and hand; a null weapon yields
			// null for it and for every value derived from it.
			BackendCharacterWeapon backendCharacterWeapon = null!=wapon ? new BackendCharacterWeapon(wapon, character, hand) : null;
			// Views under the holder receive the same weapon as IWeapon, board weapon, level,
			// static info, character weapon and reload state.
			UIContainer<IWeapon>.InstallInChildren(traget, backendCharacterWeapon);
			UIContainer<IBoardWeapon>.InstallInChildren(traget, wapon);
			UIContainer<IWeaponLevel>.InstallInChildren(traget, backendCharacterWeapon != null ? backendCharacterWeapon.Level : null);
			UIContainer<IWeaponStaticInfo>.InstallInChildren(traget, backendCharacterWeapon != null ? backendCharacterWeapon.StaticInfo : null);
			UIContainer<ICharacterWeapon>.InstallInChildren(traget, backendCharacterWeapon);
			UIContainer<BoardWeaponReload>.InstallInChildren(traget, wapon != null ? wapon.Reloading : null);
		}
	}
}
