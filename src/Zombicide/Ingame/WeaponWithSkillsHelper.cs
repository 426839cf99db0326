/*
 * Computes the weapon figures a character gets on the board: dice, accuracy, door opening, damage
 * and range, adding skill values and level bonuses. Each figure reads the weapon's level stats and
 * gives zero or false when they are missing. Dual wielding needs a level with two hands and either
 * two dual weapons of the same group, or two melee or two ranged weapons with the matching
 * ambidextrous skill. When it is active, the dice of the weapon in either hand are doubled.
 * Overloads taking an ICharacter unpack rank, level and hands and give zero for a null character.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame
{
	// On the board, a character's rank answers only the skills unlocked at the danger level
	public static class WeaponWithSkillsHelper
	{
		#region Hands and dual wielding

		public static IWeapon GetLeftWeapon(ICharacterLevel characterLevel, ICharacterHands characterHands)
		{
			return characterHands != null ? characterHands.LeftHandWeapon : null;
		}

		public static IWeapon GetRightWeapon(ICharacterLevel characterLevel, ICharacterHands characterHands)
		{
			// The right hand counts only when the level stats allow two hands; otherwise this
			// gives null, which also rules out dual wielding.
			if (characterHands == null || characterLevel == null || characterLevel.Stats == null || !characterLevel.Stats.TwoHands)
			{
				return null;
			}
			return characterHands.RightHandWeapon;
		}

		public static bool IsDualActive(ICharacterRank characterRank, ICharacterLevel characterLevel, IWeapon leftWeapon, IWeapon rightWeapon)
		{
			if (characterLevel == null || characterLevel.Stats == null || !characterLevel.Stats.TwoHands)
			{
				return false;
			}
			var left = Stats(leftWeapon);
			var right = Stats(rightWeapon);
			if (left == null || right == null)
			{
				return false;
			}
			// Two dual weapons of the same group pair up without any skill.
			if (left.Dual && right.Dual && leftWeapon.StaticInfo != null && rightWeapon.StaticInfo != null
				&& leftWeapon.StaticInfo.GroupId == rightWeapon.StaticInfo.GroupId)
			{
				return true;
			}
			// A positive max range marks a ranged weapon; a mixed melee and ranged pair is never
			// dual.
			bool leftRanged = left.MaxRange > 0;
			bool rightRanged = right.MaxRange > 0;
			if (!leftRanged && !rightRanged)
			{
				return HasSkill(characterRank, ConstantsSkills.Skill.ambidextrous);
			}
			if (leftRanged && rightRanged)
			{
				return HasSkill(characterRank, ConstantsSkills.Skill.ambidextrous_range);
			}
			return false;
		}

		public static bool IsDualActive(this ICharacter character)
		{
			if (character == null)
			{
				return false;
			}
			return IsDualActive(character.Rank, character.Level, GetLeftWeapon(character.Level, character.Hands), GetRightWeapon(character.Level, character.Hands));
		}

		// With dual wielding one weapon card stands for both hands
		public static Hand UsedHandWhenDualActive(ICharacter character)
		{
			var left = character.Hands.LeftHandWeapon;
			var right = character.Hands.RightHandWeapon;
			if (left == null)
			{
				return Hand.Right;
			}
			if (right == null)
			{
				return Hand.Left;
			}
			// With both hands filled, the higher weapon level wins and ties go left, e.g. levels 2
			// and 3 pick Right.
			return left.Level.Number >= right.Level.Number ? Hand.Left : Hand.Right;
		}

		#endregion

		#region Stats

		public static int DicesWithSkillsAndDual(IWeapon weapon, ICharacterRank characterRank, ICharacterLevel characterLevel, ICharacterHands characterHands)
		{
			var stats = Stats(weapon);
			if (stats == null)
			{
				return 0;
			}
			// Worked: 2 base dice with a plus_dice skill of value 1 give 3, doubled to 6 when dual
			// is active.
			int dice = stats.Dice + SkillValue(characterRank, ConstantsSkills.Skill.plus_dice);
			var left = GetLeftWeapon(characterLevel, characterHands);
			var right = GetRightWeapon(characterLevel, characterHands);
			// The weapon must be the same instance as one held; any other weapon keeps its
			// undoubled count.
			if ((weapon == left || weapon == right) && IsDualActive(characterRank, characterLevel, left, right))
			{
				dice *= 2;
			}
			return dice;
		}

		public static int DicesWithSkillsAndDual(this IWeapon weapon, ICharacter character)
		{
			return character == null ? 0 : DicesWithSkillsAndDual(weapon, character.Rank, character.Level, character.Hands);
		}

		public static float AccuracyWithSkills(IWeapon weapon, ICharacterRank characterRank)
		{
			var stats = Stats(weapon);
			// Stored accuracy is clamped into 0 to 1, so 1.2 reads as 1 and a negative value as 0.
			return stats == null ? 0f : Mathf.Clamp01(stats.Accuracy);
		}

		public static float AccuracyWithSkills(this IWeapon weapon, ICharacter character)
		{
			return AccuracyWithSkills(weapon, character != null ? character.Rank : null);
		}

		// Chance of a die to open a door or break a barricade
		public static float OpenAccuracyWithSkills(this IWeapon weapon, ICharacter character)
		{
			var stats = Stats(weapon);
			if (stats == null)
			{
				return 0f;
			}
			// The breakin skill makes every die succeed, whatever the weapon's own door accuracy.
			if (character != null && HasSkill(character.Rank, ConstantsSkills.Skill.breakin))
			{
				return 1f;
			}
			return Mathf.Clamp01(stats.OpenDoorAccuracy);
		}

		public static int DamageWithSkills(IWeapon weapon, ICharacterRank characterRank, ICharacterLevel characterLevel)
		{
			var stats = Stats(weapon);
			if (stats == null)
			{
				return 0;
			}
			// Worked: damage 1, a level bonus of 1 and plus_damage of value 2 give 4; a missing
			// level adds nothing.
			int bonus = characterLevel != null && characterLevel.Stats != null ? characterLevel.Stats.DamageBonus : 0;
			return stats.Damage + bonus + SkillValue(characterRank, ConstantsSkills.Skill.plus_damage);
		}

		public static int DamageWithSkills(this IWeapon weapon, ICharacter character)
		{
			return character == null ? 0 : DamageWithSkills(weapon, character.Rank, character.Level);
		}

		public static int MaxRangeWithSkills(this IWeapon weapon, ICharacter character)
		{
			var stats = Stats(weapon);
			return stats == null ? 0 : stats.MaxRange;
		}

		// A ranged attack may hit the survivors in the target zone
		public static bool IsWeaponRange(IWeapon weapon, ICharacter character, bool attackInSameZone)
		{
			var stats = Stats(weapon);
			if (stats == null || stats.MaxRange <= 0)
			{
				return false;
			}
			// A gunblade counts as melee when attacking in its own zone; any other weapon with
			// range above zero is ranged.
			return !(stats.Gunblade && attackInSameZone);
		}

		public static bool IsWeaponInstantOpening(IWeapon weapon, ICharacter character)
		{
			var stats = Stats(weapon);
			if (stats == null)
			{
				return false;
			}
			// Opening is instant when the weapon's door accuracy is at least 1 or the character
			// has breakin.
			return stats.OpenDoorAccuracy >= 1f || (character != null && HasSkill(character.Rank, ConstantsSkills.Skill.breakin));
		}

		#endregion

		#region Helpers

		private static IWeaponLevelStats Stats(IWeapon weapon)
		{
			return weapon != null && weapon.Level != null ? weapon.Level.Stats : null;
		}

		private static bool HasSkill(ICharacterRank characterRank, ConstantsSkills.Skill skill)
		{
			// A skill counts as present whenever the rank returns an entry for it.
			return characterRank != null && characterRank.TryGetSkill(skill) != null;
		}

		private static int SkillValue(ICharacterRank characterRank, ConstantsSkills.Skill skill)
		{
			var found = characterRank != null ? characterRank.TryGetSkill(skill) : null;
			// A found skill adds at least 1, so a value of 0 or less still adds 1; an absent skill
			// adds 0.
			return found == null ? 0 : Mathf.Max(1, found.MainValue);
		}

		#endregion
	}
}
