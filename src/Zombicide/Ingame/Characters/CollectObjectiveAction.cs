/*
 * Collects the objective token in the acting survivor's zone, awards its experience and, for food
 * tokens, reports the food value to the progress manager. PerformeAction locks the UI, starts the
 * token's collect effect, shows the discard and the experience flyer, and subscribes to
 * OnObjectiveEffectDone. When that event fires, the handler discards the Collect action point and
 * finishes the action with the token's experience.
 */
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Characters
{
    public class CollectObjectiveAction : IBoardGameAction
    {
        private readonly PlayerTurnActions _actionManager;
        private BoardObjectiveToken _objective;

        public CollectObjectiveAction(PlayerTurnActions actionManager)
        {
            _actionManager = actionManager;
        }

        public void PerformeAction(OnBoardAction onBoardAction)
        {
            UIManager.Instance.GeneralFrontUI.UILocker.SetActive(true);
            BoardZone zone = _actionManager.Character.GetZone();
            _objective = zone.GetObjective();
            _objective.CollectObjective();

            _actionManager.DisplayActionDiscard(_objective.transform, ActionType.Collect);

            _objective.OnObjectiveEffectDone += ObjectiveCollected;

            UIManager.Instance.ActionHelpersUI.ExperienceFlyer.ShowFlyer(_objective.transform.position, _objective.ExperienceToAdd, 0.0f);
            OnSpecialObjectiveCollected();
        }

        private void ObjectiveCollected(BoardObjectiveToken objective)
        {
            // Unsubscribing here stops a later effect on the same token from finishing this action
            // a second time.
            objective.OnObjectiveEffectDone -= ObjectiveCollected;
            _actionManager.DiscardAction(ActionType.Collect);
            _actionManager.ActionFinished(_objective.ExperienceToAdd);
        }

        private void OnSpecialObjectiveCollected()
        {
            // Only BoardFoodToken gets extra handling; other objectives just give experience.
            if ((_objective is BoardFoodToken))
            {
                OnFoodObjectiveCollected(_objective as BoardFoodToken);
            }
        }

        private void OnFoodObjectiveCollected(BoardFoodToken foodToken)
        {
            BoardGameController.Instance.ProgressManager.OnFoodCollected(foodToken.FoodValue);
        }
    }
}
