/*
 * Names the in-game speech triggers; speech ids are the bare member names, such as "kills_zombie".
 */
namespace Selrolor.Zombicide.Constants
{
    public static class ConstantsIngameSpeeches
    {
        public enum Type
        {
            undefined,
            abomination_spawns,
            another_character_open_doors,
            character_walked,
            in_zone_with_zombies,
            in_zone_with_zombies_tutorial,
            kills_zombie,
            objective_collected,
            open_the_door_fail,
            open_the_door_success,
            reach_exit_goal,
            teammate_objective_collected,
            teammate_wounded_and_low_hp,
            wounded_and_low_hp,
            wounded_by_opponent,
            wounded_by_teammate,
            zombie_break_barricade
        }

        public static Type GetSpeechTypeById(string id)
        {
            // No prefix is stripped; an empty id gives undefined without logging, a misspelt one
            // logs an error and gives undefined.
            return ConstantsEnums.GetValueById(id, null, Type.undefined);
        }
    }
}
