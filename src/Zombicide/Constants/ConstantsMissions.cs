namespace Selrolor.Zombicide.Constants
{
    /// <summary>
    /// Constants and enums related to missions. A mission's id is "ms_", its type ("story" or "scavenge"), its chapter's
    /// number and difficulty level and its number ("ms_story_1_1_1"); its length and goal type are the "length" and
    /// "goal_type" of its data.
    /// </summary>
    public static class ConstantsMissions
    {
        public enum Length { undefined, small, medium, big }

        public enum GoalType { undefined, survive_turns, kill_zombies, collect_objectives, killing_spree }

        public static Length GetLengthById(string id)
        {
            return ConstantsEnums.GetValueById(id, null, Length.undefined);
        }

        public static GoalType GetGoalTypeById(string id)
        {
            return ConstantsEnums.GetValueById(id, null, GoalType.undefined);
        }
    }
}
