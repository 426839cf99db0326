/*
 * Runs a single character action on the board. PerformeAction looks up the handler registered for
 * the action's ActionType and starts it, and handlers call back through this class to spend action
 * points, make noise, reload and report completion. ActionFinished hands control back to
 * BoardGamePlayerTurn, which may then ask CanAttackAgain or CanOpenDoorAgain and call
 * DoLastActionAgain to replay the same OnBoardAction. The character, its animation controller and
 * the last action are cached on each call.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.Ingame.Zombies;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame {
	public class PlayerTurnActions {
		
		[Serializable]
		public class Settings {
			public Molotov molotovObject;
			public BoardNoiseToken noiseToken;
			public OnBoardMedicEffect medicEffect;
			public AttackAction.Settings attackSettings;
		}

		public const int DEFAULT_CHARACHTER_ACTIONS_COUNT = 3;
		public const int MAX_CHARACHTER_ACTIONS_COUNT = 12;
		const string SOUND_RELOAD_ID = "weapon_reload";

		Dictionary<ActionType, IBoardGameAction> _actionsHolder;
		OnBoardAction _lastOnBoardAction;
		ActionType _currentAction;
		ActionType _lastPerformedAction;
		BoardCharacter _character;
		BoardCharacterAnimsController _animationController;
		DiceRollingManager _diceRollingManager;
		ActionsInfoUI _actionsInfoUi;
		Transform _characterRender;
		BoardGamePlayerTurn _playerTurn;
		MonoBehaviour _corutinesHandler;
		Settings _settings;

		public BoardCharacter Character { get{ return _character; } }
		public IBoardWeapon Weapon { get{ return _playerTurn.CurrentWeapon; } set{ _playerTurn.CurrentWeapon = value; } }
		public BoardCharacterAnimsController AnimationController { get { return _animationController; } }
		public Transform CharacterRender { get { return _characterRender; } }
		public DiceRollingManager DiceRollingManager { get { return _diceRollingManager; } }
		public MonoBehaviour CorutinesHandler { get { return _corutinesHandler; } }
		public PlayerTurnActionsEvents ActionsEvents { get; private set; }

		public PlayerTurnActions(
			BoardGamePlayerTurn playerTurn, 
			Settings settings,
			MonoBehaviour corutinesHandler) {
			_playerTurn = playerTurn;
			_corutinesHandler = corutinesHandler;
			_settings = settings;
			_actionsInfoUi = UIManager.Instance.CharacterUI.ActionsInfoUI;
			_diceRollingManager = new DiceRollingManager (this);
			ActionsEvents = new PlayerTurnActionsEvents ();
			// Each handler is built once with this instance and reused for every action of its
			// type.
			_actionsHolder = new Dictionary<ActionType,IBoardGameAction> ()
			{
				{ ActionType.Combat, new AttackAction(this, settings.attackSettings) },
				{ ActionType.Move, new MoveAction(this) },
				{ ActionType.Noise, new MakeNoiseAction(this) },
				{ ActionType.Search, new SearchAction(this) },
				{ ActionType.OpenDoor, new OpenDoorAction(this) },
				{ ActionType.Collect, new CollectObjectiveAction(this) },
				{ ActionType.RescueSurvivor, new RescueSurvivorAction(this) },
				{ ActionType.Medic, new MedicAction(this, settings.medicEffect) },
			};
		}

		public void PerformeAction(BoardCharacter character, OnBoardAction boardAction) {
			_character = character;
			_animationController = character.AnimsController;
			_characterRender = _animationController.transform;
			_lastOnBoardAction = boardAction;
			// Reset to Basic so that the repeat checks only see a type recorded by DiscardAction
			// during this action.
			_lastPerformedAction = ActionType.Basic;
			ActionType type = boardAction.ActionType;
			if (_actionsHolder.ContainsKey (type)) {
				_currentAction = type;
				_actionsHolder [type].PerformeAction (boardAction);
			} else {
				// An unknown type only logs: no handler runs, so nothing here reports the action
				// finished.
				Debug.LogError (string.Format("There is no action of type: {0} to perform", type));
			}
		}

		public void DiscardAction(ActionType actionType) {
			// CanAttackAgain and CanOpenDoorAgain later test the type recorded here.
			_lastPerformedAction = actionType;
			_character.DiscardAction (GetActionTypeToDiscard (actionType));
		}

		public void ActionFinished(int expPoints) {
			// Completion resets the current action, awards the experience, then lets the player
			// turn decide what follows.
			_currentAction = ActionType.Basic;
			_character.GotExp (expPoints);
			_playerTurn.ActionFinished ();
		}

		public void DisplayActionDiscard(Transform startTransform, ActionType actionType) {
			_actionsInfoUi.DiscardAction (startTransform, GetActionTypeToDiscard (actionType));
		}

		public void MakeNoiseInZone(BoardZone zoneToMakeNoise) {
			BoardGameController.Instance.BoardNoiseManager.AddNoise (zoneToMakeNoise);
		}
			
		public ActionType GetCurrentAction() {
			return _currentAction;
		}

		public ActionType GetLastPerformedAction() {
			return _lastPerformedAction;
		}

		public void Reload(IBoardWeapon weapon) {
			if(weapon != null) weapon.Reloading.Reload ();
			MasterAudio.PlaySoundAndForget (SOUND_RELOAD_ID);
			// Reloading costs an action point like any other action and records Relload as the
			// last performed type.
			DiscardAction (ActionType.Relload);
		}

		public void Cancel() {
			// Only attacks and door openings can be cancelled. The handler is told to stop, and
			// the turn is notified as finished without awarding experience.
			if (_currentAction == ActionType.Combat || 
				_currentAction == ActionType.OpenDoor) {
				if (_currentAction == ActionType.Combat) {
					((AttackAction)_actionsHolder[ActionType.Combat]).CancelAttack();
				} else if (_currentAction == ActionType.OpenDoor) {
					((OpenDoorAction)_actionsHolder[ActionType.OpenDoor]).CancelAction();
				}
				_currentAction = ActionType.Basic;
				_playerTurn.ActionFinished ();
			}
		}

		private ActionType GetActionTypeToDiscard(ActionType type) {
			// Asks the character's action points which type of single point pays for this action,
			// and takes the first.
			return _character.ActionPointsInfo.ActionTypesToUse (1, type)[0];
		} 

		public bool CanAttackAgain() {
			if (_lastPerformedAction != ActionType.Combat) {
				return false;
			}
			// A repeat attack needs the target zone to still allow combat and the current weapon
			// to be usable, counting a reload.
			BoardZone zone = _lastOnBoardAction.AssignedElement as BoardZone;
			bool weaponIsPossibleToAttackWithReload = SurvivorAttackChecker.WeaponPossibleToAttackIncludingReload (_character, Weapon);
			return _lastPerformedAction == ActionType.Combat && 
				zone != null && 
				zone.zoneActionManager.actionsInfo.ActionPossible (ActionType.Combat) &&
				weaponIsPossibleToAttackWithReload;
		}

		public bool CanOpenDoorAgain() {
			if (_lastPerformedAction != ActionType.OpenDoor) {
				return false;
			}
			// The check uses the character's current zone, and the target must be a door that is
			// still closed or a barricade still standing.
			bool canOpenAgain = _character.GetZone ().zoneActionManager.actionsInfo.ActionPossible (ActionType.OpenDoor);
			var doorToken = _lastOnBoardAction.AssignedElement as BoardDoorToken;
			var barricadeToken = _lastOnBoardAction.AssignedElement as BoardBarricadeToken;
			bool canOpen = (doorToken != null) ? doorToken.IsClosed() : 
				barricadeToken != null && barricadeToken.IsAlife ();
			return _lastPerformedAction == ActionType.OpenDoor && 
				canOpenAgain &&
				canOpen;
		}

		public void DoLastActionAgain() {
			PerformeAction (_character, _lastOnBoardAction);
		}
	}
}
