/*
 * Mission goal that is met once the zones of a clear-area objective hold no zombies. At game start
 * it resolves the zones from the objective's zone tokens, hides the outline and tints the related
 * tokens purple. On activation it shows the outline and recounts zombies after each game loop and
 * after each zombie is created or destroyed. GoalCompletedCount holds the live zombie count and
 * GoalToReachCount is zero, so a count of zero arms ChangeTokens. That handler runs on the next
 * character action end or player turn start, plays the linked tokens' status changes in order, and
 * only then completes the goal.
 */
using System.Collections.Generic;
using DG.Tweening;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.Zombies;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
    public class ClearAreaGoal : MissionGoal
    {
        /// <summary>
        /// Seconds that DOTween waits before the token-change sequence begins.
        /// </summary>
        private const float SHOW_CHANGED_TOKENS_DELAY = 1f;
        private const GoalColor GOAL_COLOR = GoalColor.purple;
        /// <summary>
        /// Localization key placed as the override message on goal-related tokens.
        /// </summary>
        private const string DOOR_MESSAGE_LOCALIZATION_KEY = "lo_ig_board_info_open_door_other_goal";

        [SerializeField]
        private ClearAreaObjectiveSetter clearAreaObjective;
        /// <summary>
        /// Setter objects whose spawned tokens are tinted at game start and whose status-change
        /// components run once the area is clear; null entries are skipped.
        /// </summary>
        [SerializeField]
        private GameObject[] tokensToChangeOnGoalComplete;
        /// <summary>
        /// Only their positions are used, as the points reported by GetGoalPositions.
        /// </summary>
        [SerializeField]
        private GameObject[] objectivePointerTokens;

        /// <summary>
        /// Built in InitOnGameStart; UpdateZombiesCount needs it to have been filled first.
        /// </summary>
        private List<BoardZone> zones;

        public override MissionGoalType GoalType
        {
            get { return MissionGoalType.clear_area; }
        }
        
        public override string GoalCountToDisplay
        {
            // Shows the number of zombies still in the area, because that is what
            // GoalCompletedCount holds for this goal.
            get { return GoalCompletedCount.ToString(); }
        }

        public override void InitOnGameStart()
        {
            clearAreaObjective.Deactivate();

            zones = new List<BoardZone>();

            foreach (var token in clearAreaObjective.ZoneTokens)
            {
                zones.Add(token.GetZone());
            }

            // The target is zero zombies, and UpdateGoalState compares the live count against it.
            GoalToReachCount = 0;
            // If the zones hold no zombies at this point, ChangeTokens is already subscribed here,
            // before activation.
            UpdateGoalState();

            ColorizeRelatedTokens();
        }

        /// <summary>
        /// Set clear zone goal color to all related tokens, and sets their proper open on complete message key
        /// </summary>
        private void ColorizeRelatedTokens()
        {
            for (int i = 0; i < tokensToChangeOnGoalComplete.Length; i++)
            {
                if (tokensToChangeOnGoalComplete[i] == null)
                {
                    continue;
                }

                // The array entry is the setter object; the colour and goal flags are applied to
                // the token object it spawned.
                var tokenGameObject = tokensToChangeOnGoalComplete[i].GetComponent<ITokenSetter>().AssignedGameObject;

                if (tokenGameObject != null && tokenGameObject.GetComponent<IGoalColorize>() != null)
                {
                    tokenGameObject.GetComponent<IGoalColorize>().Colorize(GOAL_COLOR);
                }

                if (tokenGameObject != null && tokenGameObject.GetComponent<IGoalRelated>() != null)
                {
                    var goalRelated = tokenGameObject.GetComponent<IGoalRelated>();
                    goalRelated.IsGoalRelated = true;
                    goalRelated.OverrideMessageKey = DOOR_MESSAGE_LOCALIZATION_KEY;
                }
            }
        }

        public override void InitOnGoalActivation()
        {
            clearAreaObjective.Activate();

            UpdateGoalState();

            BoardGameController boardGameController = BoardGameController.Instance;
            if (boardGameController != null)
            {
                // Any of these three events triggers a recount; Terminate removes the same three
                // handlers.
                boardGameController.OnGameLoopEnd += UpdateGoalState;
                boardGameController.BoardGameSpawnerManager.OnZombieDestroyed += UpdateGoalState;
                boardGameController.BoardGameSpawnerManager.OnZombieCreated += UpdateGoalState;
            }
        }

        /// <summary>
        /// Sums the zombies over all zones; for example, zones holding 3 and 0 zombies give 3, so
        /// the goal is not yet met.
        /// </summary>
        private int UpdateZombiesCount()
        {
            int zombies = 0;
            foreach (var zone in zones)
            {
                zombies += zone.GetZoneZombies().Count;
            }
            return zombies;
        }

        /// <summary>
        /// Matches the zombie event signature so the recount can be subscribed to it; the zombie
        /// argument is ignored.
        /// </summary>
        private void UpdateGoalState(BoardZombie zombie)
        {
            UpdateGoalState();
        }

        private void UpdateGoalState()
        {
            GoalCompletedCount = UpdateZombiesCount();

            if (GoalCompletedCount == GoalToReachCount)
            {
                // Removing each handler before adding it keeps a single subscription, even though
                // this branch runs on every recount while the count stays at zero.
                BoardGameController.Instance.BoardPlayerTurn.OnCharacterActionEnd -= ChangeTokens;
                BoardGameController.Instance.OnPlayerTurnStart -= ChangeTokens;
                BoardGameController.Instance.BoardPlayerTurn.OnCharacterActionEnd += ChangeTokens;
                BoardGameController.Instance.OnPlayerTurnStart += ChangeTokens;
            }

            NotifyChange();
        }

        /// <summary>
        /// Each pointer position is converted from Vector3 to Vector2, which drops z.
        /// </summary>
        public override Vector2[] GetGoalPositions()
        {
            List<Vector2> points = new List<Vector2>();

            foreach (var token in objectivePointerTokens)
            {
                points.Add(token.transform.position);
            }

            return points.ToArray();
        }

        public override void CompleteGoal()
        {
            IsDone = true;
            DeactivateObjectiveArea();
            NotifyChange();
            MoveCameraToCurrentCharacter();
        }

        private void DeactivateObjectiveArea()
        {
            clearAreaObjective.Deactivate();
        }
        
        private void ChangeTokens()
        {
            // Unsubscribes first, so the sequence starts only once, on whichever of the two events
            // fires first.
            BoardGameController.Instance.BoardPlayerTurn.OnCharacterActionEnd -= ChangeTokens;
            BoardGameController.Instance.OnPlayerTurnStart -= ChangeTokens;

            Queue<IChangeStatus> tokensToChange = new Queue<IChangeStatus>();
            foreach (var token in tokensToChangeOnGoalComplete)
            {
                if (token == null)
                {
                    continue;
                }

                // Looks on the token object and its children, inactive ones included; tokens with
                // no status-change component are left out of the queue.
                IChangeStatus changeStatus = token.GetComponentInChildren<IChangeStatus>(true);
                if (changeStatus != null)
                {
                    tokensToChange.Enqueue(changeStatus);
                }
            }

            var changingTokensManager = new ChangingTokensManager();
            // With changes pending, it waits for the delay, then plays them in order and calls
            // CompleteGoal when the last one finishes; with none, it completes at once.
            if (tokensToChange.Count > 0)
            {
                DOVirtual.DelayedCall(SHOW_CHANGED_TOKENS_DELAY,
                    () => { changingTokensManager.ChangeTokens(tokensToChange, CompleteGoal); });
            }
            else
            {
                CompleteGoal();
            }
        }

        public override void Terminate()
        {
            // Removes only the three recount handlers added in InitOnGoalActivation.
            BoardGameController boardGameController = BoardGameController.Instance;
            if (boardGameController != null)
            {
                boardGameController.OnGameLoopEnd -= UpdateGoalState;
                boardGameController.BoardGameSpawnerManager.OnZombieDestroyed -= UpdateGoalState;
                boardGameController.BoardGameSpawnerManager.OnZombieCreated -= UpdateGoalState;
            }
        }

        private void MoveCameraToCurrentCharacter()
        {
            // Once the goal is closed, brings the camera back to the acting character if there is
            // one.
            var currentCharacter = BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter;
            if (currentCharacter != null)
            {
                CameraMover.Instance.MoveToTarget(currentCharacter.Positon);
            }
        }
    }
}
