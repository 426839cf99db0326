/*
 * Makes noise in the zone picked on the board. It discards the Noise action point and shows the
 * discard over that zone, then waits one second. Finally it asks the action manager to make noise
 * there and finishes the action with zero experience.
 */
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using System.Collections;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Characters
{
    public class MakeNoiseAction : IBoardGameAction
    {
        private readonly PlayerTurnActions _actionManager;
        private BoardZone _selectedZone;

        public MakeNoiseAction(PlayerTurnActions actionManager)
        {
            _actionManager = actionManager;
        }

        public void PerformeAction(OnBoardAction onBoardAction)
        {
            // AssignedElement is expected to be a BoardZone; any other type gives null.
            _selectedZone = onBoardAction.AssignedElement as BoardZone;
          
            _actionManager.CorutinesHandler.StartCoroutine(DelayMakeNoise());
        }

        private IEnumerator DelayMakeNoise()
        {
            _actionManager.DiscardAction(ActionType.Noise);

            _actionManager.DisplayActionDiscard(_selectedZone.transform, ActionType.Noise);

            yield return new WaitForSeconds(1.0f);

            _actionManager.MakeNoiseInZone(_selectedZone);

            _actionManager.ActionFinished(0);
        }
    }
}
