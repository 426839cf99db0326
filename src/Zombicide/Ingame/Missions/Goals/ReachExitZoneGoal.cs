/*
 * Tracks a goal of reaching one exit zone, either with one character or with every living
 * character. Activation attaches enter and exit handlers that keep GoalCompletedCount equal to the
 * number of characters in the zone. A character death fails the goal when all characters must
 * reach the exit; with _leftOnly set, deaths before activation are ignored.
 */
using Selrolor.Zombicide.Ingame.Map;
using System.Linq;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
    public class ReachExitZoneGoal : MissionGoal
    {
        [SerializeField]
        ExitSetter exitToken;
        [SerializeField]
        bool _reachWithAll;
        [SerializeField]
        bool _leftOnly;

        private bool _isActive;
        private bool _resolved;

        public override MissionGoalType GoalType => MissionGoalType.reach_exit;

        public override Vector2[] GetGoalPositions()
        {
            Vector2[] result = new Vector2[1];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = exitToken.transform.position;
            }
            return result;
        }

        public override void InitOnGameStart()
        {
            BoardGameController.Instance.OnCharacterDiead += CharacterDiead;
        }

        public override void InitOnGoalActivation()
        {
            BoardExitToken exit = exitToken.GetAssignedToken();
            // If no exit token is assigned, the goal stays inactive and no target is set.
            if (null == exit)
                return;
            _isActive = true;
            // For example, with four characters of whom one is dead, _reachWithAll gives a target
            // of 3; otherwise the target is 1.
            GoalToReachCount = _reachWithAll ? BoardGameController.Instance.BoardCharacters.Where(x => x.Health.IsDead == false).Count() : 1;
            exit.OnCharacterEnter += CharacterEnter;
            exit.OnCharacterExit += CharacterExit;
            exit.Activate();
        }

        void CharacterEnter(IBoardCharacter character)
        {
            GoalCompletedCount++;
            // _resolved keeps CompleteGoal from running again when characters leave and re-enter.
            if (GoalCompletedCount >= GoalToReachCount && !_resolved)
            {
                _resolved = true;
                CompleteGoal();
            }
            NotifyChange();
        }

        public override void CompleteGoal()
        {
            IsDone = true;
            NotifyChange();
        }

        void CharacterExit(IBoardCharacter character)
        {
            GoalCompletedCount--;
            NotifyChange();
        }

        void CharacterDiead()
        {
            if (!_reachWithAll)
                return;
            // _isActive is set only in InitOnGoalActivation, so _leftOnly ignores deaths that
            // happen before the exit is activated.
            if (_leftOnly && !_isActive)
                return;
            IsFailed = true;
            NotifyChange();
        }
    }
}
