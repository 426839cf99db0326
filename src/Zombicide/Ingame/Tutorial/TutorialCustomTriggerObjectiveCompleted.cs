/*
 * Tutorial trigger that compares the mission manager's current goal index with the serialized
 * objective number at turn start, after each action and on character selection. IsTriggered is
 * true whenever the index has reached that number.
 */
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	/// <summary>
	/// Mission's goal is completed. Used for objective tutorial.
	/// Should be used with BoardPlayerTriggersChecker
	/// </summary>
	public class TutorialCustomTriggerObjectiveCompleted : UITutorialCustomTrigger
	{
		private BoardGameController _boardController;

		/// <summary>
		/// Counted from 1: with the default of 1, the trigger fires once CurrentGoalIndex is 1 or
		/// more, while a value of 0 makes it fire on the first check.
		/// </summary>
		[Tooltip("Count form 1 : first objective = 1")]
		[SerializeField]
		private int _objectiveIndex = 1;

		public TutorialCustomTriggerObjectiveCompleted() {}

		private void Start()
		{
			_boardController = BoardGameController.Instance;
			if (null == _boardController)
			{
				return;
			}

			_boardController.OnPlayerTurnStart += CheckObjectives;
			_boardController.BoardPlayerTurn.OnCharacterActionEnd += CheckObjectives;
			_boardController.BoardPlayerTurn.OnNewCharacterSelected += CheckObjectives;
		}

		private void CheckObjectives()
		{
			int currObjectiveNum = _boardController.MissionManager.CurrentGoalIndex;
			IsTriggered = currObjectiveNum >= _objectiveIndex;
		}
	}
}
