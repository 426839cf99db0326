/*
 * Tracks a goal of surviving a set number of game loops. At game start, the objects changed on
 * completion are coloured purple, flagged as goal-related and given a door message key. On
 * activation, the goal counts each game-loop end toward turnsToSurvive. When the count reaches the
 * target, IsDone is set immediately. The object status changes wait until the next character is
 * selected, then play after a one-second delay, and CompleteGoal moves the camera to the current
 * character.
 */
using DG.Tweening;
using Selrolor.Zombicide.Ingame.Map;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
    public class SurviveNTurnsGoal : MissionGoal
    {
        private const float SHOW_CHANGED_TOKENS_DELAY = 1;
        private const string DOOR_MESSAGE_LOCALIZATION_KEY = "lo_ig_board_info_open_door_other_goal";
        private const GoalColor GOAL_COLOR = GoalColor.purple;

        /// <summary>
        /// Becomes GoalToReachCount on activation.
        /// </summary>
        [SerializeField]
        private int turnsToSurvive;
        [SerializeField]
        GameObject[] tokensToChangeOnGoalComplete;

        private int _survivedTurns;

        public override MissionGoalType GoalType => MissionGoalType.survive_n_turns;

        public override void InitOnGameStart()
        {
            for (int i = 0; i < tokensToChangeOnGoalComplete.Length; i++)
            {
                if (tokensToChangeOnGoalComplete[i] == null)
                    continue;
                GameObject go = tokensToChangeOnGoalComplete[i].GetComponent<ITokenSetter>().AssignedGameObject;
                if (go != null && go.GetComponent<IGoalColorize>() != null)
                {
                    go.GetComponent<IGoalColorize>().Colorize(GOAL_COLOR);
                }
                if (go != null && go.GetComponent<IGoalRelated>() != null)
                {
                    IGoalRelated goalRelated = go.GetComponent<IGoalRelated>();
                    goalRelated.IsGoalRelated = true;
                    goalRelated.OverrideMessageKey = DOOR_MESSAGE_LOCALIZATION_KEY;
                }
            }
        }

        public override void InitOnGoalActivation()
        {
            BoardGameController.Instance.OnGameLoopEnd += TurnSurvived;
            GoalToReachCount = turnsToSurvive;
        }

        private void TurnSurvived()
        {
            GoalCompletedCount++;
            // An equality check, so the completion step runs only on the loop end that hits the
            // target exactly. For example, with 3 turns the third loop end triggers it, and later
            // loop ends only raise the count.
            if (GoalCompletedCount == GoalToReachCount)
            {
                IsDone = true;
                // Unhooked inside ChangeTokens, so the token change runs on only one character
                // selection.
                BoardGameController.Instance.BoardPlayerTurn.OnNewCharacterSelected += ChangeTokens;
            }
                
            NotifyChange();
        }

        void ChangeTokens()
        {
            BoardGameController.Instance.BoardPlayerTurn.OnNewCharacterSelected -= ChangeTokens;
            Queue<IChangeStatus> tokensToChange = new Queue<IChangeStatus>();
            foreach (GameObject go in tokensToChangeOnGoalComplete)
            {
                if (go == null)
                    continue;
                IChangeStatus tokenStatus = go.GetComponentInChildren<IChangeStatus>(true);
                if (tokenStatus != null)
                    tokensToChange.Enqueue(tokenStatus);
            }
            ChangingTokensManager changeManager = new ChangingTokensManager();

            // With no objects to change, the goal completes at once, without the delay.
            if (tokensToChange.Count > 0)
                DOVirtual.DelayedCall(SHOW_CHANGED_TOKENS_DELAY,
                () =>
                {
                    changeManager.ChangeTokens(tokensToChange, CompleteGoal);
                });
            else
                CompleteGoal();
        }

        public override void CompleteGoal()
        {
            IsDone = true;
            // The camera moves before NotifyChange here, unlike the other goals, which notify
            // first.
            MoveCameraToCurrentCharacter();
            NotifyChange();
        }

        void MoveCameraToCurrentCharacter()
        {
            BoardCharacter character = BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter;
            if (character != null)
            {
                CameraMover.Instance.MoveToTarget(character.Positon);
            }
        }
    }
}
