/*
 * Reports whether the installed character could switch to a stronger weapon than the installed
 * one. It needs two inputs: the character, which arrives through the explicit
 * IUIContainer<ICharacter> install, and the weapon, whose install re-evaluates at once. Installing
 * only the character stores it without re-evaluating.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Backend;
    using Selrolor.Zombicide.Backend.Types;
    using Selrolor.Zombicide.Ingame;
    using Selrolor.Zombicide.Tools;
    using System.Linq;

    public class UIWeaponBetterAvailable : UIAvailability<IWeapon>, IUIContainer<ICharacter>
    {
        private ICharacter character;

        void IUIContainer<ICharacter>.Install(ICharacter value)
        {
            character = value;
        }

        public override void Install(IWeapon value)
        {
            base.Install(value);
            Refresh();
        }

        protected override bool GetAvailability()
        {
            // Both the weapon and the character are needed; if either is missing, nothing can be
            // compared.
            if (Data == null || character == null)
            {
                return false;
            }

            var currentFirepower = FirePowerHelper.WeaponWithSkillsFirePower(Data, character);

            var backendCatalogGeneric = Singleton<BackendManager>.Instance.Data.Weapons;
            System.Collections.Generic.ICollection<IWeapon> unhidedWeapons = backendCatalogGeneric.GetUnhidedWeapons();
            // A candidate counts only when it is visible in the catalog, matches the character's
            // class, sits in neither hand of any character, meets the level requirement (unless
            // requirement checks are disabled), and has strictly greater firepower with this
            // character's skills. A candidate with equal firepower does not count.
            return unhidedWeapons.Any((IWeapon weapon) =>
                weapon.StaticInfo.Class == character.StaticInfo.Class &&
                !Singleton<BackendManager>.Instance.Data.Characters.Values.Any(holder =>
                    string.Equals(weapon.Id, BackendId.GetObjectId(holder.Hands.LeftHandWeapon)) ||
                    string.Equals(weapon.Id, BackendId.GetObjectId(holder.Hands.RightHandWeapon))) &&
                (Parameters.DisabledRequirementSatisfaction || weapon.Level.CharacterLevel <= character.Level.Number) &&
                FirePowerHelper.WeaponWithSkillsFirePower(weapon, character) > currentFirepower);
        }
    }
}
