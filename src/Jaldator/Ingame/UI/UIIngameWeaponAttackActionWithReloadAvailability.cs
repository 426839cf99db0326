using Selrolor.Jaldator.Backend.Types;
using Selrolor.Jaldator.Ingame.Characters;
using Selrolor.Jaldator.UI;

namespace Selrolor.Jaldator.Ingame.UI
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
            if(weapon.Reloading.IsReadyToShoot)
                return true;
            var maxCost = character.ActionPoints.MaxCostOfAction(ActionType.Combat);
            return SurvivorAttackChecker.WeaponPossibleToAttackIncludingReload(character, weapon) && maxCost > 0;
        }
    }
}
