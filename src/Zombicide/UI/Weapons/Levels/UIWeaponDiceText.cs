/*
 * Writes the current level's dice count into the text template, and writes nothing while no level
 * is bound.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponDiceText : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if (Data == null)
                    return;

                var dice = Data.Stats.Dice;

                UIText.Format(dice);
            }
        }
    }
}
