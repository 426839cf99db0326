namespace Selrolor.Zombicide.Constants
{
    // Length and goal type are the "length" and "goal_type" of a mission's data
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
