/*
 * Reports whether a better weapon is available to the character. It takes the lower firepower of
 * the character's equipped weapons, then looks for an unhidden weapon of the same class that no
 * character holds. That weapon's character-level requirement must be met, or requirements disabled
 * through Parameters. Its firepower with this character's skills must also be strictly higher than
 * that lower value. The view refreshes on enable.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;
using Selrolor.Zombicide.Tools;
using UObject = UnityEngine.Object;

namespace Selrolor.Zombicide.UI
{
    public class UICharacterBetterWeaponAvailable : UIAvailability<ICharacter>
    {
        protected override bool IsRefreshableOnEnable()
        {
            return true;
        }

        protected override bool GetAvailability()
        {
            if (this.Data == null)
                return false;

            List<int> characterFirePower = new List<int>();

            if (this.Data.Hands.LeftHandWeapon != null)
            {
                characterFirePower.Add(FirePowerHelper.WeaponWithSkillsFirePower(this.Data.Hands.LeftHandWeapon, this.Data));
            }

            if (this.Data.Hands.RightHandWeapon != null)
            {
                characterFirePower.Add(FirePowerHelper.WeaponWithSkillsFirePower(this.Data.Hands.RightHandWeapon, this.Data));
            }

            // The weaker hand sets the bar: left 7 and right 4 gives 4, so any eligible weapon
            // scoring 5 or more counts.
            int currentFirepower = Mathf.Min(characterFirePower.ToArray());

            var weapons = Singleton<BackendManager>.Instance.Data.Weapons.GetUnhidedWeapons();

            bool isBetterWeaponAvailable = weapons.Any((weapon) =>
            {
                // A weapon held in either hand by any character, this one included, is excluded.
                return weapon.StaticInfo.Class == Data.StaticInfo.Class &&
                       !Singleton<BackendManager>.Instance.Data.Characters.Values.Any(
                           (character) =>
                           {
                               return string.Equals(weapon.Id, BackendId.GetObjectId(character.Hands.LeftHandWeapon)) ||
                                      string.Equals(weapon.Id, BackendId.GetObjectId(character.Hands.RightHandWeapon));
                           }) &&
                       (Parameters.DisabledRequirementSatisfaction || weapon.Level.CharacterLevel <= Data.Level.Number) &&
                       FirePowerHelper.WeaponWithSkillsFirePower(weapon, Data) > currentFirepower;
            });
            
            return isBetterWeaponAvailable;
        }
    }
}
