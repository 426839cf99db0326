/*
 * Defines a nested enum that lists survivor skill kinds and ends with a NONE entry.
 */
using Selrolor.Zombicide.Ingame.Map;
using UnityEngine;


public class SkillType
{
    public enum Skill
    {
        ONE_EXTRA_ACTION,
        TWO_ZONES_PER_MOVE,
        MATCHING_SET,
        FREE_MOVE_ACTION,
        FREE_SEARCH_ACTION,
        SLIPPERY,
        PLUS_ONE_DIE_COMBAT,
        FREE_COMBAT_ACTION,
        SCAVENGER,
        PLUS_ONE_RANGE,
        SNIPER,
        PLUS_ONE_REROLL,
        PLUS_ONE_DAMAGE,
        AMBIDEXTROUS,
        /// <summary>
        /// NONE is declared last, so its value is 14, one past the 14 real skills numbered 0 to 13.
        /// </summary>
        NONE
    }
}
