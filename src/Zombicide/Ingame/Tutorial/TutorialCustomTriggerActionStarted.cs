/*
 * Tutorial trigger that, on each character action start, sets IsTriggered to whether the current
 * action equals the serialized action type. It updates only while a character is selected and
 * performing an action, so the flag can return to false when another action starts.
 */
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	/// <summary>
	/// Tutorial character started action.
	/// Should be used with BoardPlayerTriggersChecker
	/// </summary>
	public class TutorialCustomTriggerActionStarted : UITutorialCustomTrigger
	{
		[SerializeField]
		private ActionType _actionType;

		private BoardGameController _boardController;

		public TutorialCustomTriggerActionStarted() { }

		private void Start()
		{
			_boardController = BoardGameController.Instance;
			if (null == _boardController)
			{
				return;
			}
			_boardController.BoardPlayerTurn.OnCharacterActionStart += CheckStartedActions;
		}

		private void CheckStartedActions()
		{
			BoardCharacter character = _boardController.BoardPlayerTurn.CurrentCharacter;
			if (character != null && character.IsPerformingAction())
			{
				IsTriggered = _boardController.BoardPlayerTurn.CurrentAction == _actionType;
			}
		}
	}
}
