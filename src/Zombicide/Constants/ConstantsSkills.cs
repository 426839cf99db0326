/*
 * Converts skill ids to Skill values and back through ConstantsEnums, and formats skill modes as
 * bare names.
 */
namespace Selrolor.Zombicide.Constants
{
    // A skill's id ("sk_" and its name) is the "group" of the skills' data
    public static class ConstantsSkills
    {
        public const string ID_PREFIX = "sk_";

        public enum Skill
        {
            /// <summary>
            /// Being first, undefined is also default(Skill).
            /// </summary>
            undefined,
            ambidextrous,
            ambidextrous_range,
            barbarian,
            breakin,
            collect_walker,
            low_profile,
            medic,
            plus_action,
            plus_combat,
            plus_damage,
            plus_dice,
            plus_move,
            plus_open,
            plus_reload,
            plus_reroll,
            plus_search,
            plus_zone,
            rotten,
            scavenger,
            slippery,
            steady_hand,
            tough,
            toxic_immunity
        }

        public enum SkillMode { other, extra_action, limited_per_mission, limited_per_turn }

        public static Skill GetSkillById(string id)
        {
            // Example: "sk_plus_move" gives plus_move; an empty id gives undefined without
            // logging, an unknown one logs an error and gives undefined.
            return ConstantsEnums.GetValueById(id, ID_PREFIX, Skill.undefined);
        }

        public static string GetSkillId(Skill skill)
        {
            return ConstantsEnums.GetId(skill, ID_PREFIX);
        }

        public static string GetSkillModeId(SkillMode mode)
        {
            // Modes take no prefix, so limited_per_turn becomes "limited_per_turn".
            return ConstantsEnums.GetId(mode, null);
        }
    }
}
