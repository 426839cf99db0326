/*
 * Tracks a goal of destroying a set number of zombies that match both a type list and a species
 * list. At game start, the objects changed on completion are coloured purple, flagged as
 * goal-related and given a door message key. On activation, the goal subscribes to zombie
 * destruction and takes numberOfZombiesToKill as its target. Each matching kill raises the count.
 * The first time the target is met, a one-time handler is hooked to the end of the character's
 * action. That handler blocks a repeat action, plays the object status changes after a delay, then
 * completes the goal and moves the camera.
 */
using DG.Tweening;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.Ingame.Zombies;
using Selrolor.Zombicide.UI;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
    public class KillNZombiesGoal : MissionGoal
    {
        private const float SHOW_CHANGED_TOKENS_DELAY = 1;
        private const string DOOR_MESSAGE_LOCALIZATION_KEY = "lo_ig_board_info_open_door_other_goal";
        private const GoalColor GOAL_COLOR = GoalColor.purple;

        [SerializeField]
        GameObject[] tokensToChangeOnGoalComplete;
        /// <summary>
        /// Becomes GoalToReachCount on activation.
        /// </summary>
        [SerializeField]
        private int numberOfZombiesToKill;
        /// <summary>
        /// A zombie counts only if its type is in this list and its species is in
        /// speciesOfZombiesToKill; an empty list in either means no zombie counts.
        /// </summary>
        [SerializeField]
        private ZombieType[] typesOfZombiesToKill;
        [SerializeField]
        private ZombieSpecies[] speciesOfZombiesToKill;

        /// <summary>
        /// Ensures the completion handler is hooked only once, even though kills past the target
        /// still raise the count.
        /// </summary>
        private bool resolved;

        public ZombieType[] TypesToKill => typesOfZombiesToKill;
        public ZombieSpecies[] SpeciesToKill => speciesOfZombiesToKill;

        public override MissionGoalType GoalType => MissionGoalType.kill_n_zombies;

        public override void InitOnGameStart()
        {
            for(int i = 0; i < tokensToChangeOnGoalComplete.Length; i++)
            {
                if (tokensToChangeOnGoalComplete[i] == null)
                    continue;
                // The colour, goal flag and message key are applied to the object the setter
                // assigned; entries with no assigned object are skipped.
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
            BoardGameController game = BoardGameController.Instance;
            // Without a BoardGameController instance no kills are tracked, but the target is still
            // set.
            if (game != null)
            {
                game.BoardGameSpawnerManager.OnZombieDestroyed += ZombieKilled;
            }
            GoalToReachCount = numberOfZombiesToKill;
        }

        public override Vector2[] GetGoalPositions()
        {
            List<Vector2> result = new List<Vector2>();
            List<BoardZone> zones = BoardGameController.Instance.BoardInfoHolder.AllMapZones;
            for (int i = 0; i < zones.Count; i++)
            {
                // Reports a zone only if at least one zombie in it matches both the species filter
                // and the type filter, the same rule ZombieKilled applies.
                if (zones[i].GetZoneZombies().Count > 0 &&
                    zones[i].GetZoneZombies().Where(x => speciesOfZombiesToKill.Contains(x.ZombieSpecies))
                    .Where(x => typesOfZombiesToKill.Contains(x.ZombieType)).Count() > 0)
                {
                    result.Add(zones[i].GetPosition());
                }
            }
            return result.ToArray();
        }

        public override void Terminate()
        {
            BoardGameController game = BoardGameController.Instance;
             if ( game != null)
            {
                game.BoardGameSpawnerManager.OnZombieDestroyed -= ZombieKilled;
            }
        }

        void ZombieKilled(BoardZombie zombie)
        {
            // Both filters must pass. For example, a zombie of a listed type whose species is not
            // listed is ignored.
            if (IsCorrectType(zombie.ZombieType) && IsCorrectSpecies(zombie.ZombieSpecies))
            {
                CoorectZombieKilled();
            }
        }

        private void CoorectZombieKilled()
        {
            GoalCompletedCount++;
            // For example, with a target of 3, the third matching kill sets resolved and hooks
            // ChangeTokens; a fourth kill only raises the count.
            if (GoalCompletedCount >= GoalToReachCount && !resolved)
            {
                resolved = true;
                BoardGameController.Instance.BoardPlayerTurn.OnCharacterActionEnd += ChangeTokens;
            }
            NotifyChange();
        }

        bool IsCorrectType(ZombieType zombieType)
        {
            for(int i = 0; i < typesOfZombiesToKill.Length; i++)
            {
                if (typesOfZombiesToKill[i] == zombieType)
                    return true;
            }
            return false;
        }

        bool IsCorrectSpecies(ZombieSpecies zombieSpecies)
        {
            for (int i = 0; i < speciesOfZombiesToKill.Length; i++)
            {
                if (speciesOfZombiesToKill[i] == zombieSpecies)
                    return true;
            }
            return false;
        }

        void ChangeTokens()
        {
            BoardGameController.Instance.BoardPlayerTurn.OnCharacterActionEnd -= ChangeTokens;
            // Called before the token change so that the character cannot act again while the
            // changes play.
            BoardGameController.Instance.BoardPlayerTurn.PreventPerformingActionAgain();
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

            // When no objects are found, the goal completes immediately without the one-second
            // wait.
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
