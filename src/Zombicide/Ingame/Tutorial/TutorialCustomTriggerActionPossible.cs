/*
 * Tutorial trigger that, at turn start, after each character action and on each new character
 * selection, checks whether the serialized action type can be done and stores the answer in
 * IsTriggered. While no character is selected the check is skipped and the previous value stays.
 * No events are hooked if the board controller is missing at Start.
 */
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	/// <summary>
	/// Condition if ActionType is possible.
	/// Should be used with BoardPlayerTriggersChecker
	/// </summary>
	public class TutorialCustomTriggerActionPossible : UITutorialCustomTrigger
	{
		[SerializeField]
		private ActionType _actionType;

		private BoardGameController _boardController;

		public TutorialCustomTriggerActionPossible() { }

		private void Start()
		{
			_boardController = BoardGameController.Instance;
			if (null == _boardController)
			{
				return;
			}
			_boardController.OnPlayerTurnStart += CheckPossibleActions;
			_boardController.BoardPlayerTurn.OnCharacterActionEnd += CheckPossibleActions;
			_boardController.BoardPlayerTurn.OnNewCharacterSelected += CheckPossibleActions;
		}

		private void CheckPossibleActions()
		{
			BoardCharacter character = _boardController.BoardPlayerTurn.CurrentCharacter;
			if (null == character)
			{
				return;
			}
			
			IsTriggered = CharacterActionsHelpers.IsActionPossibleToDo(_actionType);
		}
	}
}
