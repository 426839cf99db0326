/*
 * Carries out an open-door action on the door or barricade the player picked. A weapon that opens
 * instantly skips the dice and succeeds. Otherwise the UI is hidden, the dice roller is shown, and
 * its callback decides success from the roll. Either way a coroutine plays the attack animation,
 * waits one second, then opens the door, destroys the barricade or just finishes, and FinishAction
 * reports the outcome, restores the UI and ends the action.
 */
using Selrolor.Zombicide.Ingame.BoardTokens;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.Survivor;
using Selrolor.Zombicide.Ingame.UI;
using System;
using System.Collections;
using System.Linq;
using Selrolor.Zombicide.Constants;
using UnityEngine;
using IWeapon = Selrolor.Zombicide.Backend.Types.IWeapon;

namespace Selrolor.Zombicide.Ingame.Characters
{
	public class OpenDoorAction : IBoardGameAction
	{
		private readonly PlayerTurnActions _actionManager;
		private readonly DiceRollingManager _diceRollingManager;

		private bool _success;
		private BoardZone _playerZone;
		private GameObject _targetObject;
		private BoardBarricadeToken _barricade;
		private BoardDoorToken _door;
		private IBoardWeapon _playerWeapon;
		private ActionsInfo.ActionWeaponsInfo _itemInfo;

		public OpenDoorAction(PlayerTurnActions actionManager)
		{
			_actionManager = actionManager;
			_diceRollingManager = actionManager.DiceRollingManager;
		}

		public void PerformeAction(OnBoardAction selectedOnBoardAction)
		{
			_door = selectedOnBoardAction.AssignedElement as BoardDoorToken;
			_barricade = selectedOnBoardAction.AssignedElement as BoardBarricadeToken;
			_playerZone = _actionManager.Character.GetZone();
			// The left-hand weapon is preferred, falling back to the right; the setup step offers
			// this action only when one of them exists, which PlayAttackAnim needs.
			_playerWeapon = _actionManager.Character.Hands.LeftHandWeapon as IBoardWeapon
				?? _actionManager.Character.Hands.RightHandWeapon as IBoardWeapon;
			_targetObject = _door != null ? _door.gameObject : _barricade.gameObject;

			// Takes the weapon info of the first open-door entry in the zone, so at least one must
			// have been set up there.
			_itemInfo = _playerZone.zoneActionManager.actionsInfo
				.GetActionInfos(ActionType.OpenDoor)[0].WeaponsInfo;

			IWeapon playerLeftHand = _actionManager.Character.Hands.LeftHandWeapon;
			IWeapon playerRightHand = _actionManager.Character.Hands.RightHandWeapon;

			if (WeaponWithSkillsHelper.IsWeaponInstantOpening(playerLeftHand, _actionManager.Character)
				|| WeaponWithSkillsHelper.IsWeaponInstantOpening(playerRightHand, _actionManager.Character))
			{
				_success = true;

				// On this path the animation uses whichever hand opens instantly, checking the
				// left hand first.
				_playerWeapon = WeaponWithSkillsHelper.IsWeaponInstantOpening(playerLeftHand, _actionManager.Character)
					? playerLeftHand as IBoardWeapon
					: playerRightHand as IBoardWeapon;

				_actionManager.DisplayActionDiscard(selectedOnBoardAction.AssignedElement.transform, ActionType.OpenDoor);
				_actionManager.CorutinesHandler.StartCoroutine(DelayAndOpen());
			}
			else
			{
				UIManager.Instance.UIHideManager.Hide();
				_diceRollingManager.ShowDiceRoller(_playerWeapon, _itemInfo, ActionType.OpenDoor,
					RollResultConfirmed);
			}
		}

		private void RollResultConfirmed(bool[] rollResult)
		{
			// One successful die is enough; for example, a roll of [false, true, false] opens.
			_success = rollResult.Count(x => x) > 0;

			if (_success)
			{
				_actionManager.CorutinesHandler.StartCoroutine(DelayAndOpen());
			}
			else
			{
				_actionManager.CorutinesHandler.StartCoroutine(DelayAndFinish());
			}
		}

		private IEnumerator DelayAndOpen()
		{
			PlayAttackAnim();
			yield return new WaitForSeconds(1f);
			if (_door != null)
			{
				OpenDoors();
			}
			else if (_barricade != null)
			{
				DestroyBarricade();
			}
		}

		private IEnumerator DelayAndFinish()
		{
			PlayAttackAnim();
			yield return new WaitForSeconds(1f);
			FinishAction();
		}

		private void DestroyBarricade()
		{
			_barricade.DestroyBarricade();
			FinishAction();
		}

		/// <summary>
		/// Opening the door passes FinishAction as a callback, so finishing waits until the door is
		/// open, while a barricade finishes right after it is destroyed.
		/// </summary>
		private void OpenDoors()
		{
			_door.OpenDoor(true, FinishAction);
		}

		private void FinishAction()
		{
			_actionManager.ActionsEvents.OnSingleOpeningPerformed(_actionManager.Character,
				(_door != null ? (BoardToken) _door : _barricade), _success);

			UIManager.Instance.UIHideManager.Show();
			_actionManager.DiscardAction(ActionType.OpenDoor);
			_actionManager.ActionFinished(0);
		}

		private void PlayAttackAnim()
		{
			_actionManager.AnimationController.LookAt(_targetObject.transform.position);
			_actionManager.AnimationController.StartAttackAnimation(
				_playerWeapon,
				_itemInfo.DualActive,
				_playerWeapon.Level.Stats.Gunblade,
				false);
			_actionManager.AnimationController.EndAttackAnimation();
		}

		/// <summary>
		/// Cancelling only brings back the UI hidden before the dice roll.
		/// </summary>
		public void CancelAction()
		{
			UIManager.Instance.UIHideManager.Show();
		}
	}
}
