/*
 * Decides whether a character may pick a weapon: the character's level number must be at least the
 * character level that the weapon's level requires. The DisabledRequirementSatisfaction parameter
 * bypasses the check entirely.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Types;
using UnityEngine;

namespace Selrolor.Zombicide.UI
{
    public class UIWeaponSelectionAvailability : UIAvailability<Selrolor.Zombicide.Backend.Types.ICharacterWeapon>
    {
        public static bool IsSelectionAvailable(ICharacter character, IWeapon weapon)
        {
            if (Parameters.DisabledRequirementSatisfaction)
            {
                return true;
            }
            ICharacterLevel characterLevel = character?.Level;
            var weaponLevelRelationsInfo = (weapon?.Level as Selrolor.Zombicide.Backend.Types.IWeaponLevelRelations);
            // For example, character level 3 against a requirement of 5 fails, and 5 against 5
            // passes. A missing level, or a level without relation info, always fails.
            return !(characterLevel == null) && !(weaponLevelRelationsInfo == null) &&
                   !(characterLevel.Number < weaponLevelRelationsInfo.CharacterLevel);
        }

        protected override bool GetAvailability()
        {
			if (Data == null)
			{
				return false;
			}
			return IsSelectionAvailable(Data.Character, Data.Weapon);
        }
    }
}
