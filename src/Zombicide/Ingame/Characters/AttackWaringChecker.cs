/*
 * Shows or hides the combat warning when a ranged attack would aim at a zone that holds other
 * survivors. Init stores the target zone and whether the attack is in the attacker's own zone.
 * CheckWarning then does nothing outside the Combat action and hides the warnings for weapons that
 * are not ranged. Otherwise it calls IsCharacterToHit twice: once skipping low_profile survivors,
 * and once counting everyone for steady_hand. The warning UI is fetched once in the constructor,
 * so UIManager must already exist when this object is built.
 */
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.Map;
using Selrolor.Zombicide.Ingame.UI;
using System.Collections.Generic;
using UnityEngine;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.Characters.Skills;

namespace Selrolor.Zombicide.Ingame.Characters
{
    public class AttackWaringChecker
    {
        private UICombatPhaseWarning _warning;
        private IBoardCharacter _character;
        private bool _isAttackInSameZone;
        private BoardZone _attackZone;

        public AttackWaringChecker()
        {
          
            _warning = UIManager.Instance.ActionHelpersUI.AttackWaring;
        }

        /// <summary>
        /// Must run before CheckWarning; a null zone means IsCharacterToHit is always false, so no
        /// warning shows.
        /// </summary>
        public void Init(bool attackInSameZone, BoardZone attackZone)
        {
          
            _attackZone = attackZone;
            _isAttackInSameZone = attackInSameZone;
        }

        public void CheckWarning(IBoardCharacter character, IBoardWeapon weapon)
        {
            if (BoardGameController.Instance.BoardPlayerTurn.CurrentAction != ActionType.Combat)
            {
                return;
            }

            _character = character;
            if (WeaponWithSkillsHelper.IsWeaponRange(weapon, _character, _isAttackInSameZone))
            {
                if (IsCharacterToHit(true))
                {
                    _warning.ShowWarning();
                }

                // This check also counts low_profile survivors, so with steady_hand both branches
                // can call ShowWarning in the same check.
                if (IsCharacterToHit(false) && _character.Skills.HasSkill(ConstantsSkills.Skill.steady_hand))
                {
                    _warning.ShowWarning();
                    _warning.ShowSteadyHand(_character.Skills.GetSkillByType(ConstantsSkills.Skill.steady_hand));
                }
            }
            else
            {
                _warning.HideWarnings();
            }
        }

        /// <summary>
        /// True when the zone holds any survivor other than the attacker; with checkLowProfile,
        /// survivors with low_profile are ignored. Example: attacker plus one low_profile ally
        /// gives false with checkLowProfile true and true with it false.
        /// </summary>
        private bool IsCharacterToHit(bool checkLowProfile = true)
        {
            if (_attackZone != null && _attackZone.GetZoneCharacters().Count > 0)
            {
                List<BoardCharacter> charactersInZone = _attackZone.GetZoneCharacters();
                // If the character is not a BoardCharacter the cast yields null, so no occupant is
                // treated as the attacker.
                if (charactersInZone.Count == 1 && (charactersInZone[0] == _character as BoardCharacter))
                {
                    return false;
                }

                if (checkLowProfile)
                {
                    for (int i = 0; i < charactersInZone.Count; i++)
                    {
                        if ((charactersInZone[i] != _character as BoardCharacter) && (charactersInZone[i].Skills.HasSkill(ConstantsSkills.Skill.low_profile) == false))
                        {
                            return true;
                        }
                    }

                    return false;
                }
                else
                {
                    return true;
                }
            }

            return false;
        }

        public void HideWarning()
        {
            _warning.HideWarnings();
        }
    }
}
