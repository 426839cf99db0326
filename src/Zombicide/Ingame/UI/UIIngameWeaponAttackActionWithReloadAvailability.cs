/*
 * Availability for an attack that may include reloading: a weapon ready to shoot always allows it,
 * otherwise both the reload-inclusive attack check and a positive maximum combat cost must pass.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame.Characters;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIIngameWeaponAttackActionWithReloadAvailability : UIAvailability<ICharacterWeapon>
    {
        protected override bool GetAvailability()
        {
            if (Data == null)
                return false;
            var character = Data.Character as BoardCharacter;
            var weapon = Data.Weapon as IBoardWeapon;
            if(null == character || weapon == null)
                return false;
            // Readiness short-circuits before action points are consulted.
            if(weapon.Reloading.IsReadyToShoot)
                return true;
            var maxCost = character.ActionPoints.MaxCostOfAction(ActionType.Combat);
            return SurvivorAttackChecker.WeaponPossibleToAttackIncludingReload(character, weapon) && maxCost > 0;
        }
    }
}
