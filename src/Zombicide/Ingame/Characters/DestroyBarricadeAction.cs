/*
 * Destroys the barricade token picked on the board. It discards the DestroyBarricade action point
 * and shows the discard over the barricade. A coroutine run on the action manager's coroutine host
 * then waits one second, destroys the token and finishes the action with zero experience.
 */
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using System.Collections;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Characters
{
    public class DestroyBarricadeAction : IBoardGameAction
    {
        private readonly PlayerTurnActions _actionManager;
        private BoardZone _playerZone;
        private BoardBarricadeToken _barricade;

        public DestroyBarricadeAction(PlayerTurnActions actionManager)
        {
            _actionManager = actionManager;
        }

        public void PerformeAction(OnBoardAction selectedOnBoardAction)
        {
            // AssignedElement is expected to be a BoardBarricadeToken; any other type makes the
            // cast give null.
            _barricade = selectedOnBoardAction.AssignedElement as BoardBarricadeToken;
            _playerZone = _actionManager.Character.GetZone();
            _actionManager.CorutinesHandler.StartCoroutine(DelayDestroy());
        }

        private IEnumerator DelayDestroy()
        {
            _actionManager.DiscardAction(ActionType.DestroyBarricade);
            _actionManager.DisplayActionDiscard(_barricade.transform, ActionType.DestroyBarricade);

            // Keeps the barricade on screen for one second while the discard display plays.
            yield return new WaitForSeconds(1.0f);

            DestroyBarricade();
        }

        private void DestroyBarricade()
        {
            _barricade.DestroyBarricade();
            _actionManager.ActionFinished(0);
        }

        private void CancelAction()
        {
        }
    }
}
