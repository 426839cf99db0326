/*
 * Translates an extra-action skill into the kind of action it grants.
 */
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.Constants 
{
    public static class ConstantsActions
    {
        /// <summary>
        /// Only the six plus_ skills are mapped; for example plus_search gives ActionType.Search.
        /// Any other skill logs an error and falls back to ActionType.Basic.
        /// </summary>
        public static ActionType GetActionTypeBySkill(ConstantsSkills.Skill skill)
        {
            switch (skill)
            {
                case ConstantsSkills.Skill.plus_action:
                    return ActionType.Basic;
                case ConstantsSkills.Skill.plus_combat:
                    return ActionType.Combat;
                case ConstantsSkills.Skill.plus_open:
                    return ActionType.OpenDoor;
                case ConstantsSkills.Skill.plus_move:
                    return ActionType.Move;
                case ConstantsSkills.Skill.plus_search:
                    return ActionType.Search;
                case ConstantsSkills.Skill.plus_reload:
                    return ActionType.Relload;
                default:
                    Debug.LogError("Skill is not extra_action type!");
                    return ActionType.Basic;
            }
        }
    }
}
