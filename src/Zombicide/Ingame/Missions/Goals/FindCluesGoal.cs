/*
 * Reuses all the collect-objectives logic under the find_clues type, but hides the target and
 * shows progress as, for example, "2/?".
 */
using UnityEngine;
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
    public class FindCluesGoal : CollectObjectivesGoal
    {
        private const string GOAL_DISPLAYED_FORMAT = "{0}/?";
        public override MissionGoalType GoalType => MissionGoalType.find_clues;

        public override string GoalCountToDisplay => string.Format(GOAL_DISPLAYED_FORMAT, GoalCompletedCount);
    }
}
