/*
 * Drives the player phase of a board turn. It picks the acting character, keeps a PlayerTurnState
 * for UI listeners, passes chosen actions to a PlayerTurnActions instance and decides what follows
 * each action. Control runs from StartTurn to NewCharacterSelected to PerformAction.
 * PlayerTurnActions then calls ActionFinished, whose coroutine repeats the action, keeps the
 * character, selects another one or calls EndTurn. Waiting steps poll lists of IBoardWorker until
 * none reports IsWorking, and every coroutine runs on the MonoBehaviour passed in.
 */
using DarkTonic.MasterAudio;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.Ingame.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Selrolor.Zombicide.Ingame {
	public class BoardGamePlayerTurn : IBoardWorker {
		/// <summary>
		/// The coroutine waits this many seconds before switching to the next character, and the
		/// same value is also passed to the unselect sound call.
		/// </summary>
		private const float DELAY_ON_CHARACTER_SWITCH = 1f;
		private const string SOUND_UNSELECT_ID = "character_unselect";

		public event Action OnCharacterActionStart;
		public event Action OnCharacterActionEnd;
		public event Action OnNewCharacterSelected;
		public event Action OnTurnStateChanged;

		public BoardCharacter CurrentCharacter { get; private set; } 
		public ActionType CurrentAction { get { return actionManager.GetCurrentAction (); } }
		public IBoardWeapon CurrentWeapon { get; set; }
		public ActionType LastPerformedAction { get { return actionManager.GetLastPerformedAction (); } }
		public PlayerTurnActionsEvents ActionsEvents { get{ return actionManager.ActionsEvents; } }
		public bool IsWorking { get; private set; }

		readonly BoardGameController gameController;
		readonly MonoBehaviour corutinesHandler;
		readonly ActionsInfoSetuper actionsInfoSetuper;
		readonly List<BoardCharacter> characters;
		readonly PlayerTurnActions actionManager;
		readonly List<IBoardWorker> startTurnWorkers;
		readonly List<IBoardWorker> endTurnWorkers;

		/// <summary>
		/// Set through PreventPerformingActionAgain to block an automatic repeat of an attack or
		/// door opening; it is cleared when a new action starts and at the end of
		/// CheckActionFinished.
		/// </summary>
		bool preventPerformingActionAgain;
		PlayerTurnState turnState;

		public PlayerTurnState TurnState {
			get{ return turnState; }
			private set {
				turnState = value;
				if (OnTurnStateChanged != null) {
					OnTurnStateChanged ();
				}
			}
		}
			
		public BoardGamePlayerTurn(
			BoardGameController boardGameController, 
			MonoBehaviour corutinesHandler,
			PlayerTurnActions.Settings actionsSettings) {
			this.gameController = boardGameController;
			this.corutinesHandler = corutinesHandler;
			this.characters = boardGameController.BoardCharacters;
			this.actionManager = new PlayerTurnActions (this, actionsSettings, corutinesHandler);
			this.actionsInfoSetuper = new ActionsInfoSetuper (gameController.Settings);

			startTurnWorkers = new List<IBoardWorker> (){ UIManager.Instance.GeneralFrontUI.PhaseIndicator };
			endTurnWorkers = new List<IBoardWorker>() { gameController, gameController.BoardDangerLevel};
		}

		public void StartTurn() {
			corutinesHandler.StartCoroutine (StartTurnCorutine ());
		}

		public void EndTurn() {
			TurnState = PlayerTurnState.None;
			OnBoardUIManager.Instance.HideOnBoardUI ();

			foreach (BoardCharacter character in gameController.BoardCharacters) {
				character.TurnEnded ();
			}

			actionsInfoSetuper.SetUpActionsInfo (gameController.BoardCharacters [0]);
			CurrentCharacter = null;
			gameController.EndTurn ();
		}

		public void PerformAction(OnBoardAction boardAction) {
			preventPerformingActionAgain = false;
			TurnState = PlayerTurnState.PerformingAction;
			OnBoardUIManager.Instance.HideOnBoardUI ();
			CurrentCharacter.PerformingAction = true;
			// IsWorking is raised after this call. If the action finishes inside the call,
			// CheckActionFinished still waits a frame before clearing IsWorking, so the flag ends
			// up false.
			actionManager.PerformeAction (CurrentCharacter, boardAction);
			IsWorking = true;
			if (OnCharacterActionStart != null) {
				OnCharacterActionStart ();
			}
		}

		public void EnterCombatMode(IBoardWeapon weapon) {
			// Combat mode is entered only from move mode, or to swap weapons while already in
			// combat mode; any other state ignores the request.
			if (TurnState != PlayerTurnState.CombatMode && TurnState != PlayerTurnState.MoveMode) {
				return;
			}
			CurrentWeapon = weapon;
			TurnState = PlayerTurnState.CombatMode;
			OnBoardUIManager.Instance.SetUpOnBoardUI (CurrentCharacter);
		}

		public void ExitCombatMode() {
			CurrentWeapon = null;
			// Clearing CurrentCharacter first lets the reselect below pass the same-character
			// check, so the character's UI and move mode are set up again.
			BoardCharacter caller = CurrentCharacter;
			CurrentCharacter = null;
			NewCharacterSelected (caller);
		}

		/// <summary>
		/// The checks run in order: act only during the player turn and never while the current
		/// character is mid-action. The camera recenters even on a repeat selection, which then
		/// stops. Null deselects into EmptyMode, and inactive characters are ignored.
		/// </summary>
		public void NewCharacterSelected(BoardCharacter newSelected) {
			if (gameController.GameTurn != GameTurn.PlayerTurn) {
				return;
			}
			if (CurrentCharacter != null && CurrentCharacter.PerformingAction) {
				return;
			}
			if (newSelected != null) {
				CameraMover.Instance.MoveToTarget (newSelected.GetZone ().transform.position);
				CameraMover.Instance.ZoomToDefault ();
			}
			if (CurrentCharacter == newSelected) {
				return;
			}
			if (null == newSelected) {
				OnBoardUIManager.Instance.HideOnBoardUI ();
				CurrentCharacter = null;
				UIManager.Instance.CharacterUI.Refresh (null);

				if (OnNewCharacterSelected != null) {
					OnNewCharacterSelected ();
				}
				MasterAudio.PlaySoundAndForget (SOUND_UNSELECT_ID, DELAY_ON_CHARACTER_SWITCH);
				TurnState = PlayerTurnState.EmptyMode;
				return;
			}
			if (!newSelected.IsActive) {
				return;
			}
			CurrentCharacter = newSelected;
			TurnState = PlayerTurnState.MoveMode;
			CurrentCharacter.CharacterSelected ();
			actionsInfoSetuper.SetUpActionsInfo (CurrentCharacter);

			OnBoardUIManager.Instance.SetUpOnBoardUI (CurrentCharacter);
			UIManager.Instance.CharacterUI.Refresh (CurrentCharacter);

			if (OnNewCharacterSelected != null) {
				OnNewCharacterSelected ();
			}	
		}

		public void ActionFinished() {
			corutinesHandler.StartCoroutine (CheckActionFinished ());
		}

		/// <summary>
		/// Every character gets TurnStart, and the first active one in list order becomes the
		/// initial selection, or null if none is active.
		/// </summary>
		IEnumerator StartTurnCorutine() {
			BoardCharacter next = null;
			foreach (BoardCharacter character in characters) {
				character.TurnStart ();
				if (null == next && character.IsActive) {
					next = character;
				}
			}

			UIManager.Instance.CharacterUI.Refresh (next);
			// The start workers are not awaited on the first loop; on later loops one frame passes
			// before they are polled.
			if (!gameController.IsFirstLoop) {
				yield return null;
				yield return corutinesHandler.StartCoroutine (WaitForWorkers (startTurnWorkers));
			}
			NewCharacterSelected(next);
		}

		public void PreventPerformingActionAgain() {
			preventPerformingActionAgain = true;
		}

		IEnumerator CheckActionFinished() {
			// One frame is skipped before any state is read. A game over then stops here with
			// IsWorking cleared and the selection left as it is.
			yield return null;
			if (gameController.GameTurn == GameTurn.GameOver) {
				IsWorking = false;
				yield break;
			}
			yield return corutinesHandler.StartCoroutine (WaitForWorkers (endTurnWorkers));
			IsWorking = false;
			BoardCharacter character = CurrentCharacter;
			character.PerformingAction = false;
			actionsInfoSetuper.SetUpActionsInfo (character);
			UIManager.Instance.CharacterUI.Refresh(CurrentCharacter);
			if (OnCharacterActionEnd != null) {
				OnCharacterActionEnd ();
			}
			// The character is kept while any action is still possible and it is alive. A repeat
			// needs CanAttackAgain or CanOpenDoorAgain, and no prevent request.
			bool keepCharacter = CharacterActionsHelpers.IsAnyActionPossibleToDo() && !character.Health.IsDead;
			if (keepCharacter) {
				if ((actionManager.CanAttackAgain() || actionManager.CanOpenDoorAgain()) && !preventPerformingActionAgain) {
					character.PerformingAction = true;
					TurnState = PlayerTurnState.PerformingAction;
					actionManager.DoLastActionAgain ();
					if (OnCharacterActionStart != null) {
						OnCharacterActionStart ();
					}
				} else {
					// ExitCombatMode reselects the same character, then the camera and the
					// on-board UI are pointed back at it.
					ExitCombatMode ();
					TurnState = PlayerTurnState.MoveMode;
					CameraMover.Instance.MoveToTarget (character.GetZone ().transform.position);
					OnBoardUIManager.Instance.SetUpOnBoardUI (character);
				}
			} else {
				ExitCombatMode ();
				BoardCharacter next = null;
				// The parameterless check is read right after each candidate's action info is set
				// up, so it answers for that candidate; the first active other character with
				// something to do wins.
				foreach (BoardCharacter otherCharacter in characters) {
					if (otherCharacter.IsActive && otherCharacter != character) {
						actionsInfoSetuper.SetUpActionsInfo (otherCharacter);
						if (CharacterActionsHelpers.IsAnyActionPossibleToDo ()) {
							next = otherCharacter;
							break;
						}
					}
				}

				// A finished game or mission stops here, without waiting for workers or ending the
				// turn.
				if (gameController.GameTurn == GameTurn.GameOver || 
					gameController.MissionManager.MissionStatus != Missions.MissionStatus.OnGoing ) {
					
					yield break;
				}
				if (DELAY_ON_CHARACTER_SWITCH > 0) {
					yield return new WaitForSeconds (DELAY_ON_CHARACTER_SWITCH);
				}
				yield return corutinesHandler.StartCoroutine (WaitForWorkers (endTurnWorkers));
				// With no candidate left the turn ends; otherwise control passes to the character
				// that was found.
				if (null == next) {
					EndTurn ();
				} else {
					NewCharacterSelected (next);
				}
			}
			preventPerformingActionAgain = false;
		}

		IEnumerator WaitForWorkers(List<IBoardWorker> workers) {
			// Workers are checked in list order, and each is polled once per frame until it stops
			// working; null entries are skipped.
			for (int i = 0; i < workers.Count;) {
				while (workers[i] != null && workers[i].IsWorking) {
					yield return null;
				}
				i++;
			}
		}
	}
}
