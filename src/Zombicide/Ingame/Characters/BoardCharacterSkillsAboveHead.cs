/*
 * Shows up to three skill icons above a character's head. Init must run first to store the
 * character and create the icons from the prefab; ShowSkilsAboveHead then fills icons in order
 * with the active skills that fit the show type and hides the rest, and HideSkillsAboveHead hides
 * them all.
 */
using UnityEngine;

using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Ingame.UI;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Characters.Abilities;
using Selrolor.Zombicide.Ingame.Characters.Skills;

namespace Selrolor.Zombicide.Ingame.Characters
{
    public class BoardCharacterSkillsAboveHead : MonoBehaviour
    {
        public enum ShowType
        {
            CombatAction,
            ZombiePhase
        }

        [SerializeField] private UIAboveHeadSkill _uiAboveHeadSkillPrefab;
        private IBoardCharacter _character;

        /// <summary>
        /// Size of the icon pool created in Init and the most icons shown at once.
        /// </summary>
        private const int _maxSkillsCount = 3;
        private UIAboveHeadSkill[] _skillIcons = new UIAboveHeadSkill[_maxSkillsCount];


        public void Init(IBoardCharacter character)
        {
            _character = character;
            for (int i = 0; i < _maxSkillsCount; i++)
            {
                // Each icon is parented to this transform and reset to its local origin at unit
                // scale.
                _skillIcons[i] = Object.Instantiate(_uiAboveHeadSkillPrefab, transform);
                _skillIcons[i].transform.localScale = Vector3.one;
                _skillIcons[i].transform.localPosition = Vector3.zero;
            }
        }

        public void ShowSkilsAboveHead(ShowType showType)
        {
            // Starts from unlocked skills within their usage limits; the type filter and the
            // IsActive check narrow it further.
            var skills = _character.Skills.GetAllActiveSkills();
            int addedSkills = 0;
            for (int i = 0; i < skills.Length; i++)
            {
                if (IsToDisplay(skills[i], showType))
                {
                    // For rotten this hides the icon once the character has used any action this
                    // turn; other types always pass.
                    if (skills[i].IsActive(_character as BoardCharacter))
                    {
                        _skillIcons[addedSkills].gameObject.SetActive(true);

                        UICharacterAbilityData data = new UICharacterAbilityData
                        {
                            unlockLevel = (int)skills[i].UnlockDangerLevel,
                        };

                        // Installs three data objects into the icon's children: the unlock level
                        // as an integer, the skill itself and its ability level.
                        UIContainer<UICharacterAbilityData>.InstallInChildren(_skillIcons[addedSkills].transform.transform, data);
                        UIContainer<BoardSkill>.InstallInChildren(_skillIcons[addedSkills].transform, skills[i]);
                        UIContainer<IAbilityLevel>.InstallInChildren(_skillIcons[addedSkills].transform, skills[i].AbilityLevel);


                        addedSkills++;
                    }
                }
            }
            // Hides the icons left over, so ones filled by an earlier call do not stay visible.
            for (int i = addedSkills; i < _skillIcons.Length; i++)
            {
                _skillIcons[i].gameObject.SetActive(false);
            }
        }

        public void HideSkillsAboveHead()
        {
            for (int i = 0; i < _skillIcons.Length; i++)
            {
                _skillIcons[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Combat actions show tough and low_profile, the zombie phase shows tough and rotten, and
        /// any other skill or show type is never displayed.
        /// </summary>
        private bool IsToDisplay(BoardSkill skill, ShowType showType)
        {
            if (showType == ShowType.CombatAction)
            {
                if (skill.SkillType == ConstantsSkills.Skill.tough || skill.SkillType == ConstantsSkills.Skill.low_profile)
                {
                    return true;
                }
            }
            else if (showType == ShowType.ZombiePhase)
            {
                if (skill.SkillType == ConstantsSkills.Skill.tough || skill.SkillType == ConstantsSkills.Skill.rotten)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
