/*
 * Tutorial action that allows or blocks closing the dice roller: the serialized flag sets the
 * interactable state of both cancel buttons and the inverse ClosingNotAllowed flag. It does
 * nothing when the UI manager or the dice roller UI is missing.
 */
using Selrolor.Zombicide.Types;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Tutorial
{
	public class TutorialActivateDiceRollingCloseAction : BasicAction
	{
		[SerializeField]
		private bool activate;

		private IRollResultProvider _currentProvider;

		public TutorialActivateDiceRollingCloseAction() {}

		protected override void Execution()
		{
			UIManager uiManager = UIManager.Instance;
			DiceRollerUI diceRollerUI = uiManager != null ? uiManager.ActionHelpersUI.DiceRollerUI : null;
			if (null == diceRollerUI)
			{
				return;
			}

			diceRollerUI.CancleButton.interactable = activate;
			diceRollerUI.BackgroundCancelButton.interactable = activate;
			diceRollerUI.ClosingNotAllowed = !activate;
		}
	}
}
