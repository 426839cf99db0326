/*
 * Tracks a goal that is met when no zombies remain on the map. On activation the target is the
 * current map zombie count, and each destroyed zombie raises the completed count. The target is
 * then recomputed from the zombies still present, so zombies that spawn later raise it. When none
 * remain, token changes are deferred until the current character's action ends. They then play
 * after a one-second delay, and CompleteGoal marks the goal done and moves the camera back to the
 * current character.
 */
using DG.Tweening;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.Zombies;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
    public class KillAllZombiesGoal : MissionGoal
    {
        const float SHOW_CHANGED_TOKENS_DELAY = 1;

        [SerializeField]
        GameObject[] tokensToChangeOnGoalComplete;

        private int _zombiesToKill;
        private int _killedZombies;

        public override MissionGoalType GoalType => MissionGoalType.kill_all_zombies;

        public override void InitOnGoalActivation()
        {
            GoalToReachCount = BoardGameController.Instance.BoardInfoHolder.AllMapZombies.Count;
            BoardGameController.Instance.BoardGameSpawnerManager.OnZombieDestroyed += ZombieKilled;
            // If the map has no zombies at activation, no kill event will ever fire, so the token
            // change is hooked straight away.
            if (GoalToReachCount == 0)
                BoardGameController.Instance.BoardPlayerTurn.OnCharacterActionEnd += ChangeTokens;
        }

        public override Vector2[] GetGoalPositions()
        {
            List<Vector2> result = new List<Vector2>();
            List<BoardZone> zones = BoardGameController.Instance.BoardInfoHolder.AllMapZones;
            for (int i = 0; i < zones.Count; i++)
            {
                if (zones[i].GetZoneZombies().Count > 0)
                {
                    result.Add(zones[i].GetPosition());
                }
            }
            return result.ToArray();
        }

        public override void Terminate()
        {
            BoardGameController game = BoardGameController.Instance;
            if (game != null)
            {
                game.BoardGameSpawnerManager.OnZombieDestroyed -= ZombieKilled;
            }
        }

        void ZombieKilled(BoardZombie zombie)
        {
            GoalCompletedCount++;
            // The destroyed zombie is excluded whether or not it is still listed. For example,
            // with 3 kills and 5 listed zombies including this one, 4 remain and the target
            // becomes 7.
            int remainingZombies = BoardGameController.Instance.BoardInfoHolder.AllMapZombies.Count(z => z != zombie);
            GoalToReachCount = GoalCompletedCount + remainingZombies;

            if (remainingZombies == 0)
            {
                // Removing the handler before adding it keeps ChangeTokens registered at most once
                // if the count reaches zero more than once.
                BoardGameController.Instance.BoardPlayerTurn.OnCharacterActionEnd -= ChangeTokens;
                BoardGameController.Instance.BoardPlayerTurn.OnCharacterActionEnd += ChangeTokens;
            }
            NotifyChange();
        }

        void ChangeTokens()
        {
            // Unhooked first, so the token change runs on only one action end.
            BoardGameController.Instance.BoardPlayerTurn.OnCharacterActionEnd -= ChangeTokens;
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

            // With objects to change, DelayedCall waits one second, then ChangingTokensManager
            // plays the changes and calls CompleteGoal when it finishes; with none, the goal
            // completes at once.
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
