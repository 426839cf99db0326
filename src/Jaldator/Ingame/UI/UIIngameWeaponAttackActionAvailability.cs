using Selrolor.Jaldator.Backend.Types;
using Selrolor.Jaldator.UI;
using UnityEngine;

namespace Selrolor.Jaldator.Ingame.UI
{
    public class UIIngameWeaponAttackActionAvailability : UIAvailability<ICharacterWeapon>
    {
        protected override bool GetAvailability()
        {
            if (Data == null)
                return false;
            var character = Data.Character as BoardCharacter;
            if(null == character)
                return false;

            var maxCost = character.ActionPoints.MaxCostOfAction(ActionType.Combat);
            return maxCost > 0;
        }
    }
}
