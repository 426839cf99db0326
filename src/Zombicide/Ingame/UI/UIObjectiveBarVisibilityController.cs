/*
 * Slides the objective bar in and out of view as the game state changes. Start hooks into
 * OnGameStart, and that handler subscribes to goal changes, turn starts and character action
 * boundaries. Each event starts a coroutine that waits until the mission goal display has finished
 * updating. It then shows the bar during player turns and hides it in other turns or during
 * combat. Goal changes show the bar first.
 */
using System.Collections;
using DG.Tweening;
using Selrolor.Zombicide.Ingame.Missions;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIObjectiveBarVisibilityController : MonoBehaviour
    {
        [SerializeField]
        private RectTransform rectTransform;

        private const float HIDING_HIDDEN_POSITON = 300f;
        private const float HIDING_SHOWED_POSITION = 0f;
        private const float HIDING_DURATION = 0.5f;
        private const float HIDE_DELAY = 1f;

        private BoardGameController gameController;
        private MissionGoalDisplay objectiveDisplay;

        // Use this for initialization
        void Start()
        {
            // Falls back to this object's own RectTransform when none is assigned.
            if (null == rectTransform)
            {
                rectTransform = GetComponent<RectTransform>();
            }

            gameController = BoardGameController.Instance;
            // UIManager.Instance must already be set when Start runs.
            objectiveDisplay = UIManager.Instance.GeneralBackUI.MissionGoalDisplay;

            if (gameController != null)
            {
                gameController.OnGameStart += SubscribeEvents;
            }
        }

        private void SubscribeEvents()
        {
            gameController.MissionManager.OnCurrentGoalUpdated += ForceShow;
            gameController.MissionManager.OnNewMissionGoal += ForceShow;

            gameController.OnPlayerTurnStart += Check;
            gameController.OnZombieTurnStart += Check;

            gameController.BoardPlayerTurn.OnCharacterActionStart += Check;
            gameController.BoardPlayerTurn.OnCharacterActionEnd += Check;
        }

        private void ForceShow()
        {
            // Coroutines cannot start on an inactive GameObject, so events are ignored while this
            // object is inactive in the hierarchy.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            Show();
            StartCoroutine(CheckVisibility());
        }

        private void Check()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }

            StartCoroutine(CheckVisibility());
        }

        private IEnumerator CheckVisibility()
        {
            // Polls once per frame, so the bar does not move while the goal display is animating.
            while (objectiveDisplay != null && objectiveDisplay.IsWorking)
            {
                yield return null;
            }

            // Once the mission has succeeded, the bar is left where it is.
            if (gameController.MissionManager.MissionStatus == MissionStatus.Succseed)
            {
                yield break;
            }

            if (gameController.GameTurn != GameTurn.PlayerTurn)
            {
                Hide();
                yield break;
            }

            var currentAction = gameController.BoardPlayerTurn.CurrentAction;

            if (currentAction == ActionType.Combat)
            {
                Hide();
                yield break;
            }

            Show();
        }

        private void Hide()
        {
            // Killing the running tween lets the latest request win. The bar slides to anchored Y
            // 300 over half a second.
            rectTransform.DOKill();
            rectTransform.DOAnchorPosY(HIDING_HIDDEN_POSITON, HIDING_DURATION);
        }

        private void Show()
        {
            // Slides back to anchored Y 0 with the same duration, after stopping any running
            // tween.
            rectTransform.DOKill();
            rectTransform.DOAnchorPosY(HIDING_SHOWED_POSITION, HIDING_DURATION);
        }
    }
}
