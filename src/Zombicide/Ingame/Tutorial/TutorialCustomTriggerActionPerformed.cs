/*
 * Tutorial trigger that, after each character action ends, sets IsTriggered to whether the last
 * performed action matches the serialized action type. The flag can go back to false after a
 * different action, and it is left unchanged while no character is selected.
 */
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.UI.Tutorial;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	/// <summary>
	/// Tutorial character performed action.
	/// Should be used with BoardPlayerTriggersChecker
	/// </summary>
	public class TutorialCustomTriggerActionPerformed : UITutorialCustomTrigger
	{
		[SerializeField]
		private ActionType _actionType;

		private BoardGameController _boardController;

		public TutorialCustomTriggerActionPerformed() { }

		private void Start()
		{
			_boardController = BoardGameController.Instance;
			if (null == _boardController)
			{
				return;
			}
			_boardController.BoardPlayerTurn.OnCharacterActionEnd += CheckPerformedAction;
		}

		private void CheckPerformedAction()
		{
			BoardCharacter character = _boardController.BoardPlayerTurn.CurrentCharacter;
			if (character != null)
			{
				IsTriggered = (_boardController.BoardPlayerTurn.LastPerformedAction == _actionType);
			}
		}
	}
}
