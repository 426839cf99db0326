/*
 * Scores how strong a weapon, or a character's armed hands, are as one rounded number. A weapon's
 * score multiplies dice, accuracy and damage by a precision factor and a reload factor. The
 * skill-aware versions take dice, accuracy and damage from WeaponWithSkillsHelper and treat a
 * plus_reload skill as a free reload. A character's score combines both hands' skill-aware scores,
 * giving the weaker hand a quarter weight unless dual use is active. Any null input gives 0.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using UDebug = UnityEngine.Debug;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
    public static class FirePowerHelper
    {
        private const float CHARACTER_STRONGER_WEAPON_FIRE_POWER_FACTOR = 1f;
        private const float CHARACTER_WEAKER_WEAPON_FIRE_POWER_FACTOR = 0.25f;
        private const float WEAPON_RELOAD_NEEDED_FIRE_POWER_FACTOR = 0.85f;
        private const float WEAPON_RELOAD_NOT_NEEDED_FIRE_POWER_FACTOR = 1f;

        /// <summary>
        /// Adds the critical chance, scaled by critical-to-normal damage, to the base probability
        /// factor, so critical hits raise the score; missing stats or precision yield 0, which
        /// zeroes the whole product.
        /// </summary>
        private static float GetWeaponFirePowerPrecisionFactor(IWeaponLevelStats weaponLevelStats)
        {
            if (null == weaponLevelStats) return 0f;
            if (null == weaponLevelStats.Precision) return 0f;
            return weaponLevelStats.Precision.ProbabilityFactor +
                    weaponLevelStats.Precision.CriticalProbability * weaponLevelStats.Critical / weaponLevelStats.Damage;
        }

        private static float GetWeaponFirePowerReloadFactor(bool reloadNeeded, bool freeReload = false)
        {
            // A free reload removes the reload penalty; otherwise a weapon that needs reloading
            // keeps 85 percent of its score.
            if (freeReload) return 1f;
            return reloadNeeded ? WEAPON_RELOAD_NEEDED_FIRE_POWER_FACTOR : WEAPON_RELOAD_NOT_NEEDED_FIRE_POWER_FACTOR;
        }

        public static int CharacterWithSkillsFirePower(ICharacter character)
        {
            if (null == character) return 0;
            return CharacterWithSkillsFirePower(character.Rank, character.Level, character.Hands);
        }

        public static int CharacterWithSkillsFirePower(
            ICharacterRank characterRank,
            ICharacterLevel characterLevel,
            ICharacterHands characterHands
        )
        {
            if (null == characterRank) return 0;
            if (null == characterLevel) return 0;
            if (null == characterHands) return 0;

            var characterLevelStats = characterLevel.Stats;

            if (null == characterLevelStats) return 0;

            var leftWeapon = WeaponWithSkillsHelper.GetLeftWeapon(characterLevel, characterHands);
            var rightWeapon = WeaponWithSkillsHelper.GetRightWeapon(characterLevel, characterHands);
            var leftWeaponExists = null != leftWeapon;
            // The right weapon counts only when the character's level stats allow two hands;
            // otherwise its score stays 0.
            var rightWeaponExists = null != rightWeapon && characterLevelStats.TwoHands;
            var leftWeaponFirePower = leftWeaponExists ? WeaponWithSkillsFirePower(leftWeapon, characterRank, characterLevel, characterHands) : 0;
            var rightWeaponFirePower = rightWeaponExists ? WeaponWithSkillsFirePower(rightWeapon, characterRank, characterLevel, characterHands) : 0;
            // With dual active only the stronger score is used; otherwise the weaker adds a
            // quarter. For example, scores 8 and 4 give 8 with dual, and 8 + 0.25 * 4 = 9 without.
            var firePower = (WeaponWithSkillsHelper.IsDualActive(characterRank, characterLevel, leftWeapon, rightWeapon)) ?
                Mathf.Max(leftWeaponFirePower, rightWeaponFirePower) * CHARACTER_STRONGER_WEAPON_FIRE_POWER_FACTOR :
                Mathf.Max(leftWeaponFirePower, rightWeaponFirePower) * CHARACTER_STRONGER_WEAPON_FIRE_POWER_FACTOR + Mathf.Min(leftWeaponFirePower, rightWeaponFirePower) * CHARACTER_WEAKER_WEAPON_FIRE_POWER_FACTOR;

            return Mathf.RoundToInt(firePower);
        }

        public static int WeaponFirePower(IWeapon weapon)
        {
            if (null == weapon) return 0;
            return WeaponFirePower(weapon.Level);
        }

        public static int WeaponFirePower(IWeaponLevel weaponLevel)
        {
            if (null == weaponLevel) return 0;

            var weaponLevelStats = weaponLevel.Stats;

            if (null == weaponLevelStats) return 0;

            var reloadNeeded = weaponLevelStats.Reload;
            // For example, 2 dice, accuracy 0.5, damage 1, precision factor 1 and a needed reload
            // give 2 * 0.5 * 1 * 1 * 0.85 = 0.85, rounded to 1.
            var firePower = weaponLevelStats.Dice *
                weaponLevelStats.Accuracy *
                weaponLevelStats.Damage *
                GetWeaponFirePowerPrecisionFactor(weaponLevelStats) *
                GetWeaponFirePowerReloadFactor(reloadNeeded);

            return Mathf.RoundToInt(firePower);
        }

        public static int WeaponWithSkillsFirePower(IWeapon weapon, ICharacter character)
        {
            if (null == weapon) return 0;
            if (null == character) return 0;
            return WeaponWithSkillsFirePower(weapon, character.Rank, character.Level, character.Hands);
        }

        public static int WeaponWithSkillsFirePower(
            IWeapon weapon,
            ICharacterRank characterRank,
            ICharacterLevel characterLevel,
            ICharacterHands characterHands
        )
        {
            if (null == weapon) return 0;
            if (null == characterRank) return 0;
            if (null == characterLevel) return 0;
            if (null == characterHands) return 0;

            var weaponLevelStats = weapon.Level.Stats;

            if (null == weaponLevelStats) return 0;

            // Having the plus_reload skill at all is treated as a free reload, whatever the weapon
            // needs.
            var reloadSkill = characterRank.TryGetSkill(ConstantsSkills.Skill.plus_reload);
            var reloadNeeded = weaponLevelStats.Reload;
            var freeReload = null != reloadSkill;
            var firePower = WeaponWithSkillsHelper.DicesWithSkillsAndDual(weapon, characterRank, characterLevel, characterHands) *
                    WeaponWithSkillsHelper.AccuracyWithSkills(weapon, characterRank) *
                    WeaponWithSkillsHelper.DamageWithSkills(weapon, characterRank, characterLevel) *
                    GetWeaponFirePowerPrecisionFactor(weaponLevelStats) *
                    GetWeaponFirePowerReloadFactor(reloadNeeded, freeReload);

            return Mathf.RoundToInt(firePower);
        }
    }
}
