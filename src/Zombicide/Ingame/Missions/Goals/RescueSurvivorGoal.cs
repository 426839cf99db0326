/*
 * Tracks a goal of rescuing one survivor token. At game start, the objects changed on completion
 * are coloured purple, flagged as goal-related and given a door message key. On activation, the
 * goal hooks the survivor's rescued event, activates the token and sets a target of 1. A rescue
 * fills the count, marks the survivor's effects done and opens a popup if a window manager exists.
 * It then plays the object status changes after a short delay and completes the goal, which moves
 * the camera to the current character.
 */
using DG.Tweening;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.UI;
using System.Collections.Generic;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
    public class RescueSurvivorGoal : MissionGoal
    {
        const float SHOW_CHANGED_TOKENS_DELAY = 0.2f;
        private const string DOOR_MESSAGE_LOCALIZATION_KEY = "lo_ig_board_info_open_door_other_goal";
        private const GoalColor GOAL_COLOR = GoalColor.purple;

        /// <summary>
        /// Passed to the rescue popup's SetDescription.
        /// </summary>
        [SerializeField]
        string popupTextLocalizationKey;

        [SerializeField]
        public SurvivorTokenSetter survivorToRescue;

        [SerializeField]
        GameObject[] tokensToChangeOnGoalComplete;

        public override MissionGoalType GoalType => MissionGoalType.rescue_survivor;

        public override void InitOnGameStart()
        {
            for(int i = 0; i < tokensToChangeOnGoalComplete.Length; i++)
            {
                if (tokensToChangeOnGoalComplete[i] == null)
                    continue;
                // Entries that are null, or whose setter has no assigned object, are skipped.
                GameObject go = tokensToChangeOnGoalComplete[i].GetComponent<ITokenSetter>().AssignedGameObject;
                if(go != null && go.GetComponent<IGoalColorize>() != null)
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
            BoardSurvivorToken survivorToken = survivorToRescue.GetAssignedToken();
            survivorToken.OnSurvivorRescued += SurvivorRescued;
            (survivorToken as IGoalActivate)?.Activate();
            GoalToReachCount = 1;
        }

        public override Vector2[] GetGoalPositions()
        {
            return new Vector2[] { survivorToRescue.transform.position };
        }

        void SurvivorRescued(BoardSurvivorToken survivorToken)
        {
            // Set to 1 rather than incremented, so a second rescue event leaves the count at the
            // target of 1.
            GoalCompletedCount = 1;
            survivorToken.EffectsDone();
            OpenPopup();
            ChangeTokens();
            NotifyChange();
        }

        void OpenPopup()
        {
            UIWindowsManager manager = UIWindowsManager.Instance;
            // With no UIWindowsManager instance, the popup is skipped but the rescue still
            // proceeds.
            if (manager != null)
            {
                UIWindowComponent window = manager.Open(UIWindowID.survivor_rescued);
                UISurvivorRescuedPopup popup = window.GetComponent<UISurvivorRescuedPopup>();
                popup.SetDescription(popupTextLocalizationKey);
            }
        }

        void ChangeTokens()
        {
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

            // The 0.2-second delay applies only when objects need changing; otherwise CompleteGoal
            // runs at once, before the NotifyChange in SurvivorRescued.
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
            NotifyChange();
            MoveCameraToCurrentCharacter();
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
