/*
 * Collect-objectives goal that adds each collected token's food value instead of one per token;
 * for example, a token worth 3 raises the count by 3.
 */
using Selrolor.Zombicide.Ingame.Map;

namespace Selrolor.Zombicide.Ingame.Missions.Goals
{
    public class CollectFoodGoal : CollectObjectivesGoal
    {
        public override MissionGoalType GoalType
        {
            get { return MissionGoalType.collect_food; }
        }

        protected override void IncreaseCompletedCount(BoardObjectiveToken objectiveToken)
        {
            BoardFoodToken foodToken = objectiveToken as BoardFoodToken;
            GoalCompletedCount += foodToken.FoodValue;
        }
    }
}
