/*
 * Runs a mission goal in which players collect a set of objective tokens. At game start,
 * InitOnGameStart gives each objective token its experience reward, scaled by the zombie
 * multiplier, and marks linked board objects with the goal colour. At activation,
 * InitOnGoalActivation subscribes to each token's collected event, activates tokens and sets the
 * target count. Each collection raises GoalCompletedCount and passes the token to an
 * ObjectiveBehaviorManager, with OnObjectiveDone as the callback; that callback completes the goal
 * once the target is met and deactivates tokens still uncollected. After a save is loaded, status
 * changes are re-applied for objectives already collected and for thresholds already reached.
 */
using Selrolor.Zombicide.Ingame.Map;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
    public class CollectObjectivesGoal : MissionGoal
    {
        [Space(5)]
        public GoalColor _goalColor;
        /// <summary>
        /// Each entry names the token to collect, its experience reward, whether it stays hidden on
        /// activation, and the objects whose status changes once it is collected.
        /// </summary>
        public ObjectiveInfo[] objectives;
        /// <summary>
        /// Groups of objects whose status changes once GoalCompletedCount reaches their changeAfter
        /// value; only ChangeTokensRelatedToAlreadyCollected checks that threshold.
        /// </summary>
        public TokensChnage[] tokensToChange;
        /// <summary>
        /// Zero means the target is the number of objectives with a non-null objectiveToCollect;
        /// any other value replaces that count.
        /// </summary>
        public int overrideGoalToReachCount = 0;

        /// <summary>
        /// Created in InitOnGameStart, which ObjectiveCollected depends on, so game start must run
        /// before any objective can be collected.
        /// </summary>
        ObjectiveBehaviorManager _behaviorManager;

        public override MissionGoalType GoalType => MissionGoalType.collect_objective;

        public override void InitOnGameStart()
        {
            _behaviorManager = new ObjectiveBehaviorManager(this);
            for (int i = 0; i < objectives.Length; i++)
            {
                BoardObjectiveToken objectToken = objectives[i].objectiveToCollect.GetAssignedToken();
                // A null Settings uses a multiplier of 1. For example, expiernce 3 with a
                // multiplier of 1.2 gives 3.6, which rounds to 4.
                var zoombieMuliplier = BoardGameController.Instance.Settings != null ? (float)BoardGameController.Instance.Settings.ZombiesMultiplier : 1;
                objectToken.ExperienceToAdd = Mathf.RoundToInt(objectives[i].expiernce * zoombieMuliplier);
                (objectToken as IGoalColorize)?.Colorize(_goalColor);
                for (int j = 0; j < objectives[i].tokensToChange.Length; j++)
                {
                    if (null == objectives[i].tokensToChange[j])
                    {
                        continue;
                    }
                    // The colour and the goal flag go to the board object that the setter
                    // assigned, not to the setter itself; if no object is assigned, both are
                    // skipped.
                    GameObject go = objectives[i].tokensToChange[j].GetComponent<ITokenSetter>().AssignedGameObject;
                    if (go != null && go.GetComponent<IGoalColorize>() != null)
                    {
                        go.GetComponent<IGoalColorize>().Colorize(_goalColor);
                    }
                    if (go != null && go.GetComponent<IGoalRelated>() != null)
                    {
                        go.GetComponent<IGoalRelated>().IsGoalRelated = true;
                    }
                }
            }

            // Threshold groups get the same colouring and flag as the per-objective objects above.
            for (int i = 0; i < tokensToChange.Length; i++)
            {
                for (int j = 0; j < tokensToChange[i].tokens.Length; j++)
                {
                    if (null == tokensToChange[i].tokens[j])
                    {
                        continue;
                    }
                    GameObject go = tokensToChange[i].tokens[j].GetComponent<ITokenSetter>().AssignedGameObject;
                    if (go != null && go.GetComponent<IGoalColorize>() != null)
                    {
                        go.GetComponent<IGoalColorize>().Colorize(_goalColor);
                    }
                    if (go != null && go.GetComponent<IGoalRelated>() != null)
                    {
                        go.GetComponent<IGoalRelated>().IsGoalRelated = true;
                    }
                }
            }
        }

        public override void SetAfterLoad(int completedCount, int toReachCount)
        {
            // The base call runs first, because ChangeTokensRelatedToAlreadyCollected compares
            // GoalCompletedCount against each changeAfter value.
            base.SetAfterLoad(completedCount, toReachCount);
            ChangeTokensRelatedToAlreadyCollected();
        }

        void ChangeTokensRelatedToAlreadyCollected()
        {
            List<GameObject> toChange = new List<GameObject>();

            foreach (var objective in objectives)
            {
                BoardObjectiveToken objectiveToken = objective.objectiveToCollect.GetAssignedToken();
                if (objectiveToken.IsCollected())
                {
                    toChange.AddRange(objective.tokensToChange);
                }
            }

            foreach (var changes in tokensToChange)
            {
                // For example, a group with changeAfter 2 is included when 3 objectives have been
                // collected, and skipped when 1 has.
                if (GoalCompletedCount >= changes.changeAfter)
                {
                    toChange.AddRange(changes.tokens);
                }
            }

            foreach (var tokenToChange in toChange)
            {
                if (null == tokenToChange)
                    continue;
                // The search includes inactive children, so objects hidden at load time still get
                // their status changed.
                BoardObjectiveToken objectiveToken = tokenToChange.GetComponentInChildren<BoardObjectiveToken>(true);
                if (objectiveToken != null)
                    objectiveToken.ChangeStatus();
            }
        }

        public override void InitOnGoalActivation()
        {
            for (int i = 0; i < objectives.Length; i++)
            {
                BoardObjectiveToken objectiveToken = objectives[i].objectiveToCollect.GetAssignedToken();
                if (objectiveToken != null)
                    objectiveToken.OnObjectiveCollected += ObjectiveCollected;
                // hideAtStart only skips activation; the collected handler above is still
                // attached.
                if (!objectives[i].hideAtStart)
                    (objectiveToken as IGoalActivate)?.Activate();
                for (int j = 0; j < objectives[i].tokensToChange.Length; j++)
                {
                    if (null == objectives[i].tokensToChange[j])
                    {
                        continue;
                    }
                    ITokenSetter tokenSetter = objectives[i].tokensToChange[j].GetComponent<ITokenSetter>();
                    if (tokenSetter is IGoalActivate)
                        (tokenSetter as IGoalActivate).Activate();
                }
            }

            for (int i = 0; i < tokensToChange.Length; i++)
            {
                for (int j = 0; j < tokensToChange[i].tokens.Length; j++)
                {
                    if (null == tokensToChange[i].tokens[j])
                    {
                        continue;
                    }
                    ITokenSetter tokenSetter = tokensToChange[i].tokens[j].GetComponent<ITokenSetter>();
                    if (tokenSetter is IGoalActivate)
                        (tokenSetter as IGoalActivate).Activate();
                }
            }

            // For example, with the override at 0 and four entries, one of which has a null
            // objectiveToCollect, the target is 3.
            GoalToReachCount = overrideGoalToReachCount  == 0 ? objectives.Where(x => x.objectiveToCollect != null).Count() : overrideGoalToReachCount;
        }

        public override Vector2[] GetGoalPositions()
        {
            List<Vector2> result = new List<Vector2>();
            for (int i = 0; i < objectives.Length; i++)
            {
                var objective = objectives[i].objectiveToCollect.GetAssignedToken();
                // Collected tokens and inactive tokens are left out, so only objectives that can
                // still be picked up are reported.
                if (!objective.IsCollected() && objective.gameObject.active)
                    result.Add(objectives[i].objectiveToCollect.transform.position);
            }
            return result.ToArray();
        }

        void ObjectiveCollected(BoardObjectiveToken objectiveToken)
        {
            IncreaseCompletedCount(objectiveToken);
            // The completion check is not made here. It happens in OnObjectiveDone, which is
            // handed to the behaviour manager as its callback.
            _behaviorManager.ManageBehaviorForCollectObjectives(objectiveToken, OnObjectiveDone, GoalCompletedCount);
        }

        /// <summary>
        /// Virtual so that derived goals can change how a collection counts toward the target.
        /// </summary>
        protected virtual void IncreaseCompletedCount(BoardObjectiveToken objectiveToken)
        {
            GoalCompletedCount++;
        }

        void OnObjectiveDone(BoardObjectiveToken objectiveToken)
        {
            if (GoalCompletedCount >= GoalToReachCount)
            {
                CompleteGoal();
            }
            // EffectsDone runs after any completion, so deactivation of the remaining tokens
            // happens before this token's effects are marked finished.
            objectiveToken.EffectsDone();
            NotifyChange();
        }

        public override void CompleteGoal()
        {
            IsDone = true;
            DeactivateRemainingTokens();
            NotifyChange();
        }

        void DeactivateRemainingTokens()
        {
            foreach (var objective in objectives)
            {
                BoardObjectiveToken objectiveToken = objective.objectiveToCollect.GetAssignedToken();
                // Only uncollected tokens are deactivated, so collected ones keep their state.
                if (!objectiveToken.IsCollected())
                {
                    objectiveToken.Deactivate();
                }
            }
        }

        [System.Serializable]
        public struct ObjectiveInfo
        {
            public ObjectiveTokenSetter objectiveToCollect;
            [Tooltip("Experience added for character after collecting")]
            public int expiernce;
            [Tooltip("Should this token be hidden when the goal activates")]
            public bool hideAtStart;
            [Tooltip("Tokens that should change state after collecting this objective")]
            public GameObject[] tokensToChange;
        }

        /// <summary>
        /// Pairs a set of objects with the collected-count threshold at which
        /// ChangeTokensRelatedToAlreadyCollected changes their status.
        /// </summary>
        [System.Serializable]
        public struct TokensChnage
        {
            public GameObject[] tokens;
            public int changeAfter;
        }

    }
}
