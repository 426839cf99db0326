/*
 * Rescues the survivor token in the character's zone, shows the experience it grants, and ends the
 * action once the token reports that its effect is done.
 */
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Ingame.Characters
{
	public class RescueSurvivorAction : IBoardGameAction
	{
		private readonly PlayerTurnActions _actionManager;

		private BoardSurvivorToken _survivor;

		public RescueSurvivorAction(PlayerTurnActions actionManager)
		{
			_actionManager = actionManager;
		}

		public void PerformeAction(OnBoardAction onBoardAction)
		{
			var playerZone = _actionManager.Character.GetZone();
			_survivor = playerZone.GetSurvivor();
			_survivor.Rescue();
			_actionManager.DisplayActionDiscard(_survivor.transform, ActionType.Collect);

			_survivor.OnSurvivorEffectDone += SurvivorRescued;

			UIManager.Instance.ActionHelpersUI.ExperienceFlyer.ShowFlyer(
				_survivor.transform.position,
				_survivor.ExperienceToAdd,
				0f);
		}

		private void SurvivorRescued(BoardSurvivorToken survivor)
		{
			// Unsubscribing first keeps the handler from running again; the experience shown by
			// the flyer is then awarded when the action finishes.
			survivor.OnSurvivorEffectDone -= SurvivorRescued;
			_actionManager.DiscardAction(ActionType.RescueSurvivor);
			_actionManager.ActionFinished(_survivor.ExperienceToAdd);
		}
	}
}
