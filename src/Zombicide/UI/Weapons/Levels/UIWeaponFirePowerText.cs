/*
 * Writes the current level's fire power into the text template. The value is computed by
 * FirePowerHelper and passed through UINumbersConverter, and nothing is written while no level is
 * bound.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponFirePowerText : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if (Data == null)
                    return;
                
                UIText.Format(UINumbersConverter.Convert(FirePowerHelper.WeaponFirePower(Data)));
            }
        }
    }
}
