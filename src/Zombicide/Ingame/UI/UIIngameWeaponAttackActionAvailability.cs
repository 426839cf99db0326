/*
 * Shows the attack action only when the weapon's owner is a board character that can still afford
 * some combat action.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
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

            // A maximum combat cost of zero or below hides the action.
            var maxCost = character.ActionPoints.MaxCostOfAction(ActionType.Combat);
            return maxCost > 0;
        }
    }
}
