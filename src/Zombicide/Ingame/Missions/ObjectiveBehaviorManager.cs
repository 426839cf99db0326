/*
 * Runs the board effects that follow collecting an objective token. It gathers the status-change
 * components tied to the new collected count and to that specific token. It then shows them one at
 * a time, each starting only after the previous one calls back, and finally unlocks the UI and
 * reports the token to the caller. The caller must pass the already updated count, because that
 * number selects which token groups fire. The queue and callback live in fields, so one sequence
 * should finish before the next call.
 */
using System;
using System.Collections.Generic;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.Missions.Goals;
using Selrolor.Zombicide.Ingame.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Missions
{
    public class ObjectiveBehaviorManager
    {
        private CollectObjectivesGoal _objectiveGoal;
        private BoardObjectiveToken _lastCollected;
        private Action<BoardObjectiveToken> _callbackOnEnd;

        private Queue<IChangeStatus> _tokensToChange = new Queue<IChangeStatus>();
        private int _collectedObjectives;

        public ObjectiveBehaviorManager(CollectObjectivesGoal goalToManage)
        {
            _objectiveGoal = goalToManage;
        }

        public void ManageBehaviorForCollectObjectives(BoardObjectiveToken collectedObjective, Action<BoardObjectiveToken> callbackAfterAll, int collectedObjectives)
        {
            _callbackOnEnd = callbackAfterAll;

            _collectedObjectives = collectedObjectives;
            _lastCollected = collectedObjective;
            DefineTokensToChange(collectedObjective);
            ChangeTokens();
        }

        private void ChangeTokens()
        {
            if (_tokensToChange.Count > 0)
            {
                // ChangeTokens is passed as the continuation, so the queue drains one token per
                // callback rather than in a loop. The chain stalls if an implementation never
                // calls back.
                _tokensToChange.Dequeue().ShowAndChangeStatus(ChangeTokens);
            }
            else
            {
                EndBehaviors();
            }
        }

        private void EndBehaviors()
        {
            UIManager.Instance.GeneralFrontUI.UILocker.SetActive(false);
            _callbackOnEnd(_lastCollected);
        }

        private void DefineTokensToChange(BoardObjectiveToken collectedObjective)
        {
            // Count-based groups are queued first. With changeAfter 3, their tokens fire only when
            // this is the third collected objective.
            for (int i = 0; i < _objectiveGoal.tokensToChange.Length; i++)
            {
                if (_objectiveGoal.tokensToChange[i].changeAfter == _collectedObjectives)
                {
                    for (int j = 0; j < _objectiveGoal.tokensToChange[i].tokens.Length; j++)
                    {
                        GameObject token = _objectiveGoal.tokensToChange[i].tokens[j];
                        // Searches children including inactive ones, and skips null entries or
                        // entries without the component.
                        IChangeStatus change = token != null ? token.GetComponentInChildren<IChangeStatus>(true) : null;
                        if (change != null)
                            _tokensToChange.Enqueue(change);
                    }

                }
            }

            // Next come the changes bound to the exact token just collected.
            for (int i = 0; i < _objectiveGoal.objectives.Length; i++)
            {
                if (_objectiveGoal.objectives[i].objectiveToCollect.GetAssignedToken() == collectedObjective)
                {
                    for (int j = 0; j < _objectiveGoal.objectives[i].tokensToChange.Length; j++)
                    {
                        GameObject token = _objectiveGoal.objectives[i].tokensToChange[j];
                        IChangeStatus change = token != null ? token.GetComponentInChildren<IChangeStatus>(true) : null;
                        if (change != null)
                            _tokensToChange.Enqueue(change);
                    }
                }
            }
        }
    }
}
