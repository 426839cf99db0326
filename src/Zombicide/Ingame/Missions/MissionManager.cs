/*
 * Tracks progress through a mission's ordered goals and its overall status. Init restores the
 * status, goal index and remaining steps from autosave data. SetMissionGoals collects the goal
 * components and subscribes each to GoalChanged, which then advances, fails or updates the current
 * goal and reports the mission's end to BoardGameController. Listeners learn of changes through
 * OnNewMissionGoal and OnCurrentGoalUpdated.
 */
using System;
using UnityEngine;

using Selrolor.Zombicide.LevelEditor;
using Selrolor.Zombicide.Ingame.UI;

namespace Selrolor.Zombicide.Ingame.Missions {

	public class MissionManager {

		MissionGoalDisplay goalDisplay;
		IMissionGoal[] missionGoals;

		MissionStatus _missionStatus;

		int _currentGoalIndex;
		int _currentGoalLeftStepsCount;

		public event Action OnNewMissionGoal;
		public event Action OnCurrentGoalUpdated;

		public int CurrentGoalIndex { get { return _currentGoalIndex; } }
		public int CurrentGoalLeftSteps { get { return _currentGoalLeftStepsCount; } }

		public IMissionGoal CurrentGoal {
			get {
				if (missionGoals != null && _currentGoalIndex < missionGoals.Length) {
					return missionGoals [_currentGoalIndex];
				}
				return null;
			}
		}

		public MissionStatus MissionStatus {
			get { return _missionStatus; }
			set { _missionStatus = value; }
		}

		public void Init(AutoSaveManager saveManager) {
			AutoSaveSceneData savedSceneData = saveManager.GetSavedSceneData ();
			AutoSaveSessionData savedSessionData = saveManager.GetSavedSessionData ();
			 
			// A saved finished session restores the win or the loss; anything else, including no
			// save, starts as OnGoing.
			if (savedSessionData != null && savedSessionData.missionFinished) {
				_missionStatus = savedSessionData.missionWin ? MissionStatus.Succseed : MissionStatus.Failed;
			} else {
				_missionStatus = MissionStatus.OnGoing;
			}

			goalDisplay = UIManager.Instance.GeneralBackUI.MissionGoalDisplay;

			SetMissionGoals ();

			_currentGoalIndex = savedSceneData != null ? savedSceneData.currentGoalIndex : 0;
			// An index past the last goal means every goal was already completed, so no goal is
			// activated or displayed.
			if (_currentGoalIndex >= missionGoals.Length) {
				return;
			}
			IMissionGoal currentMissionGoal = missionGoals [_currentGoalIndex];
			currentMissionGoal.InitOnGoalActivation ();
			if (savedSceneData != null) {
				// The save stores total and remaining steps, so completed steps are their
				// difference: 5 total with 2 left restores 3 done.
				currentMissionGoal.SetAfterLoad(savedSceneData.currentGoalStepsCount - savedSceneData.currentGoalLeftSteps,
												savedSceneData.currentGoalStepsCount);
			}
			_currentGoalLeftStepsCount = GetCurrentGoalLeftStepsCount (savedSceneData, currentMissionGoal);

			int completedSteps = currentMissionGoal.GoalToReachCount - _currentGoalLeftStepsCount;


			if (OnNewMissionGoal != null) {
				OnNewMissionGoal ();
			}

			goalDisplay.SetUp (this, currentMissionGoal, missionGoals.Length, _currentGoalIndex + 1, completedSteps);
		}

		/// <summary>
		/// The order of priority is saved remaining steps, then a nonzero value already held, then
		/// the goal's full count.
		/// </summary>
		int GetCurrentGoalLeftStepsCount(AutoSaveSceneData sceneData, IMissionGoal missionGoal) {
			int leftStepsCount = 0;
			if (sceneData != null) {
				leftStepsCount = sceneData.currentGoalLeftSteps;
			} else if(_currentGoalLeftStepsCount != 0) {
				leftStepsCount = _currentGoalLeftStepsCount;
			} else {
				leftStepsCount = missionGoal.GoalToReachCount;
			}
			return leftStepsCount;
		}

		void SetMissionGoals() {
			Transform missionObjectHolder = GameObject.FindWithTag("Level").GetComponent<LevelSetter>()._goalsRoot;
			MissionGoal[] missionGoalsToInit = missionObjectHolder.GetComponentsInChildren<MissionGoal>();
			missionGoals = new IMissionGoal[missionGoalsToInit.Length];

			for (int i = 0; i < missionGoalsToInit.Length; i++) {
				// Goals are stored by their sibling index under the goals root, so the order in
				// the hierarchy sets the mission order.
				missionGoals [missionGoalsToInit[i].transform.GetSiblingIndex()] = missionGoalsToInit[i];
				missionGoalsToInit[i].InitOnGameStart ();
				missionGoalsToInit [i].OnChnage += GoalChanged;

			}
		}

		void GoalChanged() {
			if (CurrentGoal == null) {
				return;
			}
			// A done goal is terminated and the index advances. Passing the last goal ends the
			// mission as a success; otherwise the next goal starts with its full step count.
			// OnNewMissionGoal fires in both cases.
			if (CurrentGoal.IsDone) {
				CurrentGoal.Terminate ();
				_currentGoalIndex++;
				if (_currentGoalIndex == missionGoals.Length) {
					EndOfMission (MissionStatus.Succseed);
				} else {
					_currentGoalLeftStepsCount = CurrentGoal.GoalToReachCount;
					CurrentGoal.InitOnGoalActivation ();
				}
				if (OnNewMissionGoal != null) {
					OnNewMissionGoal ();
				}
			} else if (CurrentGoal.IsFailed){
				EndOfMission (MissionStatus.Failed);
			} else {
				// For example, a goal needing 5 with 2 completed leaves 3.
				_currentGoalLeftStepsCount = CurrentGoal.GoalToReachCount - CurrentGoal.GoalCompletedCount;
				if (OnCurrentGoalUpdated != null) {
					OnCurrentGoalUpdated ();
				}
			}
		}

		void EndOfMission(MissionStatus status) {
			_missionStatus = status;
			BoardGameController.Instance.MissionGoalReached ();
		}

		public void ShowObjectives() {
			// Only the current goal's positions are shown, and the camera moves only when there is
			// at least one.
			Vector2[] goalPositions = ((MissionGoal) missionGoals[_currentGoalIndex]).GetGoalPositions();
			if( goalPositions.Length > 0 ) CameraMover.Instance.ShowAllPositions(goalPositions);
		}
	}
}
