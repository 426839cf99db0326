/*
 * Colors a skill icon and toggles its outlines to show whether the skill is unlocked, used up, or
 * usable in the character's current action. Refresh picks the unlock color when the board's danger
 * level has reached the skill's unlock level, otherwise gray; limited skills whose usage has hit
 * the limit get the consumed color and no outlines; for the rest, SkillAvalaible decides the
 * outlines from the current character's skills and action type.
 */
using UnityEngine;
using UnityEngine.UI;

using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.Constants;


namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIOnBoardSkillIconStatus : UIView<BoardSkill>
    {
        [SerializeField] Image _icon;

        [SerializeField] GameObject _regularOutline;
        [SerializeField] GameObject _counterOutline;

        [SerializeField] Color _consumedColor;

        public override void Refresh()
        {
            if (Data == null)
            {
                return;
            }

            var dangerLevel = BoardGameController.Instance.BoardDangerLevel.DangerLevel;
            // Gray stays when the skill's unlock level is above the current danger level;
            // blue-unlock skills are always colored.
            var skillColor = Color.gray;

            //set color by unlock status
            if (Data.UnlockDangerLevel == DangerLevel.Blue)
            {
                skillColor = Zombicide.UI.Characters.Abilities.UICharacterAbilityHelper.ICON_BLUE_COLOR;
            }
            else if(Data.UnlockDangerLevel == DangerLevel.Yellow && dangerLevel >= DangerLevel.Yellow)
            {
                skillColor = Zombicide.UI.Characters.Abilities.UICharacterAbilityHelper.ICON_YELLOW_COLOR;
            }
            else if (Data.UnlockDangerLevel == DangerLevel.Orange && dangerLevel >= DangerLevel.Orange)
            {
                skillColor = Zombicide.UI.Characters.Abilities.UICharacterAbilityHelper.ICON_ORANGE_COLOR;
            }
            else if (Data.UnlockDangerLevel == DangerLevel.Red && dangerLevel >= DangerLevel.Red)
            {
                skillColor = Zombicide.UI.Characters.Abilities.UICharacterAbilityHelper.ICON_RED_COLOR;
            }

            // Without both outline objects the method stops before touching the icon, so even the
            // color is not applied.
            if(null== _regularOutline || null == _counterOutline)
            {
                return;
            }

            //default settings    
            _icon.color = skillColor;

            //special case When used
            if (Data.SkillMode == ConstantsSkills.SkillMode.limited_per_mission || Data.SkillMode == ConstantsSkills.SkillMode.limited_per_turn)
            {
                var usage = Data.UsagesCount;
                // Usage equal to or above the limit counts as consumed, for example limit 1 after
                // one use.
                if(usage >= Data.LimitOfUsing)
                {
                    _icon.color = _consumedColor;
                    _regularOutline.SetActive(false);
                    _counterOutline.SetActive(false);
                    return;
                }
            }

            // Both outlines move together; the counter outline is hidden whenever the skill is not
            // usable now.
            if (SkillAvalaible(Data.SkillType))
            {
                _regularOutline.SetActive(true);
                _counterOutline.SetActive(true);
            }
            else
            {
                _regularOutline.SetActive(false);
                _counterOutline.SetActive(false);
            }
        }

        /// <summary>
        /// Returns false when there is no current character or the character lacks the skill.
        /// Ambidextrous skills count as usable whenever dual is active, even with no action chosen;
        /// otherwise each action type lights only its fixed set of skills, and any other action
        /// lights none.
        /// </summary>
        bool SkillAvalaible(ConstantsSkills.Skill skill)
        {
            var character = null != BoardGameController.Instance ? BoardGameController.Instance.BoardPlayerTurn.CurrentCharacter : null;
            if (null == character)
            {
                return false;
            }

            if (!character.Skills.HasSkill(skill))
            {
                return false;
            }

            var action = BoardGameController.Instance.BoardPlayerTurn.CurrentAction;

            //dual wielding skills are available while dual is active
            if (skill == ConstantsSkills.Skill.ambidextrous || skill == ConstantsSkills.Skill.ambidextrous_range)
            {
                if (WeaponWithSkillsHelper.IsDualActive(character))
                {
                    return true;
                }
            }

            //noting selected means no avaliable
            if (ActionType.None == action)
            {
                return false;
            }

            // Example: during a Combat action, plus_dice lights up but slippery does not.
            if (ActionType.Combat == action)
            {
                return skill == ConstantsSkills.Skill.steady_hand ||
                    skill == ConstantsSkills.Skill.barbarian ||
                    skill == ConstantsSkills.Skill.plus_reroll ||
                    skill == ConstantsSkills.Skill.plus_reload ||
                    skill == ConstantsSkills.Skill.plus_dice ||
                    skill == ConstantsSkills.Skill.plus_damage ||
                    skill == ConstantsSkills.Skill.toxic_immunity ||
                    skill == ConstantsSkills.Skill.collect_walker;
            }

            if(ActionType.Move == action)
            {
                return skill == ConstantsSkills.Skill.plus_zone ||
                    skill == ConstantsSkills.Skill.slippery;
            }

            if(ActionType.Search == action)
            {
                return skill == ConstantsSkills.Skill.scavenger;
                           
            }

            if(ActionType.Medic == action)
            {
                return skill == ConstantsSkills.Skill.medic;
            }

            if(ActionType.OpenDoor == action)
            {
                return skill == ConstantsSkills.Skill.breakin;
            }


            return false;
        }
    }
}
