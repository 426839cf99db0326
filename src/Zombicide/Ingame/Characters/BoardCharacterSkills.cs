/*
 * Builds a board character's skill list from its rank: every skill of every ability level becomes
 * a BoardSkill tagged with the danger level at which it unlocks. Unlock thresholds come from the
 * ingame settings, looked up by the character's rarity id as four counts that are summed into
 * cumulative ability indices. The queries filter the list by the character's current level from
 * GetLevel, usage limits and per-skill activity; UseSkill counts uses of limited skills,
 * RefreshSkills clears the per-turn counts and SetAfterLoad restores counts from a save.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Ingame.Characters.Skills;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using System.Collections.Generic;
using UnityEngine;
using Selrolor.Zombicide.Backend.IngameSettings;

namespace Selrolor.Zombicide.Ingame.Characters
{
    public class BoardCharacterSkills
    {
        private BoardCharacter _boardCharacter;
        /// <summary>
        /// Cumulative ability indices: abilities before _blueUnlockNumber unlock at level 0, before
        /// _yellowUnlockNumber at 1, and so on. All four stay 0 when the settings give fewer than
        /// four counts, which puts every ability at level 3.
        /// </summary>
        private int _blueUnlockNumber;
        private int _yellowUnlockNumber;
        private int _orangeUnlockNumber;
        private int _redUnlockNumber;
        private List<BoardSkill> _skills;
        private IList<IAbilityLevel> _abilitieLevels;

        public BoardCharacterSkills(BoardCharacter boardCharacter, ICharacterRank backendRank)
        {
            _boardCharacter = boardCharacter;

            _abilitieLevels = backendRank.AbilitiesLevels;

            // A missing backend manager or settings gives an empty array, and a rarity id not in
            // the table leaves abilityUnlocks null from TryGetValue; both cases skip the threshold
            // setup below.
            var settings = Singleton<BackendManager>.Instance != null ? Singleton<BackendManager>.Instance.Data.IngameSettings : null;
            int[] abilityUnlocks;
            if (settings != null && settings.AbilityUnlocks != null)
            {
                settings.AbilityUnlocks.TryGetValue(boardCharacter.StaticInfo.Rarity.Id, out abilityUnlocks);
            }
            else
            {
                abilityUnlocks = new int[0];
            }
            // At least four counts are required; any beyond the fourth are ignored.
            if (abilityUnlocks != null && abilityUnlocks.Length > 3)
            {
                _blueUnlockNumber = abilityUnlocks[0];
                // Example: counts 2, 3, 2, 3 give thresholds 2, 5, 7 and 10.
                _yellowUnlockNumber = _blueUnlockNumber + abilityUnlocks[1];
                _orangeUnlockNumber = _yellowUnlockNumber + abilityUnlocks[2];
                _redUnlockNumber = _orangeUnlockNumber + abilityUnlocks[3];
            }
            
            _skills = new List<BoardSkill>();
            for (int i = 0; i < _abilitieLevels.Count; i++)
            {
                var skills = _abilitieLevels[i].Skills;
                // The unlock level depends only on the ability level's position i in the rank's
                // list, and all of its skills share it.
                var unlockLevel = GetSkillUnlockLevel(i);

                for (int j = 0; j < skills.Count; j++)
                {
                    var boardSkill = new BoardSkill(_abilitieLevels[i], skills[j], unlockLevel);
                    _skills.Add(boardSkill);
                }
            }
        }

        public void SetAfterLoad(AutoSaveCharData data)
        {
            var skillSave = data.skillsUsages;
            // For each saved entry only the first skill of that type receives the count; saved
            // types with no matching skill are ignored.
            foreach (var skill in skillSave)
            {
                for (int i = 0; i < _skills.Count; i++)
                {
                    if (_skills[i].SkillType == skill.Key)
                    {
                        _skills[i].UsagesCount = skill.Value;
                        break;
                    }
                }
            }
        }

        private DangerLevel GetSkillUnlockLevel(int abilityNumber)
        {

            // With thresholds 2, 5, 7, 10: index 1 gives 0, index 3 gives 1, index 6 gives 2, and
            // index 8 or 12 both give 3, because the last branch yields 3 either way.
            return (DangerLevel)(abilityNumber < _blueUnlockNumber ? 0
                : (abilityNumber < _yellowUnlockNumber ? 1
                : (abilityNumber < _orangeUnlockNumber ? 2
                : (abilityNumber < _redUnlockNumber ? 3 : 3))));
        }

        public BoardSkill[] GetAllSkills()
        {
            // Returns a new array each call, but the BoardSkill objects inside are the shared
            // ones, so changing their counts affects this set.
            return _skills.ToArray();
        }

        public BoardSkill[] GetAllLockedSkills()
        {
            // Levels are compared as integers, so the enum's numeric order decides which skills
            // count as above the character's level.
            var level = (int)_boardCharacter.GetLevel();

            var lockedSkills = new List<BoardSkill>();
            for (int i = 0; i < _skills.Count; i++)
            {
                if ((int)_skills[i].UnlockDangerLevel > level)
                {
                    lockedSkills.Add(_skills[i]);
                }
            }
            return lockedSkills.ToArray();
        }

        public BoardSkill[] GetAllUnlockedSkills()
        {
            var level = (int)_boardCharacter.GetLevel();

            var unlockedSkills = new List<BoardSkill>();
            for (int i = 0; i < _skills.Count; i++)
            {
                if ((int)_skills[i].UnlockDangerLevel <= level)
                {
                    unlockedSkills.Add(_skills[i]);
                }
            }
            return unlockedSkills.ToArray();
        }

        public BoardSkill[] GetAllActiveSkills()
        {
            var level = (int)_boardCharacter.GetLevel();

            var activeSkills = new List<BoardSkill>();
            for (int i = 0; i < _skills.Count; i++)
            {
                if ((int)_skills[i].UnlockDangerLevel <= level)
                {
                    // A LimitOfUsing of 0 means unlimited; otherwise the skill stays active while
                    // UsagesCount is below the limit. IsActive is not checked here, unlike
                    // HasSkill.
                    if (_skills[i].LimitOfUsing == 0 || _skills[i].UsagesCount < _skills[i].LimitOfUsing)
                    {
                        activeSkills.Add(_skills[i]);
                    }
                }
            }
            return activeSkills.ToArray();
        }

        public BoardSkill[] GetSkillsFromLevel(DangerLevel level)
        {
            var skills = new List<BoardSkill>();
            for (int i = 0; i < _skills.Count; i++)
            {
                // Exact match only, so this returns just the skills unlocked at that level, not
                // those below it.
                if ((int)_skills[i].UnlockDangerLevel == (int)level)
                {
                    skills.Add(_skills[i]);

                }
            }
            return skills.ToArray();
        }

        /// <summary>
        /// Returns the first skill of that type whether or not it is unlocked or used up, and null
        /// if there is none.
        /// </summary>
        public BoardSkill GetSkillByType(ConstantsSkills.Skill skill)
        {
            for (int i = 0; i < _skills.Count; i++)
            {
                if (_skills[i].SkillType == skill)
                {
                    return _skills[i];
                }
            }

            return null;
        }

        public IAbilityLevel[] GetAbilitiesByDangerLevel(DangerLevel danger)
        {
            var abilities = new List<IAbilityLevel>();
            // Yellow covers indices from the blue to the yellow threshold, Orange from yellow to
            // orange, and any other value, Blue included, from orange up to a fixed 10. With
            // thresholds 2, 5, 7, 10 that is 2 to 4, 5 to 6 and 7 to 9.
            var start = danger == DangerLevel.Yellow ? _blueUnlockNumber : (danger == DangerLevel.Orange ? _yellowUnlockNumber : _orangeUnlockNumber);
            var end = danger == DangerLevel.Yellow ? _yellowUnlockNumber : (danger == DangerLevel.Orange ? _orangeUnlockNumber : 10);
            for (int i = 0; i < _abilitieLevels.Count; i++)
            {
                if (i >= start && i < end)
                {
                    abilities.Add(_abilitieLevels[i]);
                }
            }

            return abilities.ToArray();
        }

        /// <summary>
        /// Every skill of the type is checked, and true needs one that is unlocked, under its usage
        /// limit and active for the character.
        /// </summary>
        public bool HasSkill(ConstantsSkills.Skill skill)
        {
            var level = _boardCharacter.GetLevel();
            for (int i = 0; i < _skills.Count; i++)
            {
                if (_skills[i].SkillType == skill && (int)_skills[i].UnlockDangerLevel <= (int)level)
                {
                    if (_skills[i].LimitOfUsing == 0 || _skills[i].UsagesCount < _skills[i].LimitOfUsing)
                    {
                        if (_skills[i].IsActive(_boardCharacter))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Only the first skill of that type is counted, and only in the two limited modes; its
        /// unlock level and limit are not checked here.
        /// </summary>
        public void UseSkill(ConstantsSkills.Skill skill)
        {
            for (int i = 0; i < _skills.Count; i++)
            {
                if (_skills[i].SkillType == skill)
                {
                    if (_skills[i].SkillMode == ConstantsSkills.SkillMode.limited_per_turn || _skills[i].SkillMode == ConstantsSkills.SkillMode.limited_per_mission)
                    {
                        _skills[i].UsagesCount++;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Only per-turn counts are cleared; per-mission counts carry on until the mission ends.
        /// </summary>
        public void RefreshSkills()
        {
            for (int i = 0; i < _skills.Count; i++)
            {
                if (_skills[i].SkillMode == ConstantsSkills.SkillMode.limited_per_turn)
                {
                    _skills[i].UsagesCount = 0;
                }
            }
        }
    }
}
