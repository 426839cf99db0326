/*
 * Shows how many dice the next level update adds over the current level, so going from 2 to 3
 * prints 1. Nothing is written without a bound level or a next update.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelDiceUpdate : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if (Data == null)
                    return;

                IWeaponLevelUpdate nextUpdate = (Data as IWeaponLevelUpdatable)?.NextUpdate;
                if (nextUpdate != null)
                {
                    var dice = nextUpdate.Stats.Dice - Data.Stats.Dice;

                    UIText.Format(dice);
                }
            }
        }
    }
}
