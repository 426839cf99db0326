/*
 * Shows the weapon's range. The minimum is always the base level value, and the maximum is
 * skill-adjusted when a character is attached. Equal ends show one number; for example, 1 and 3
 * give "1-3".
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI
{
// In zones
public class UICharacterWeaponDistanceText : UICharacterWeaponStat
{
    public override void Refresh()
    {
        if (null == UIText || null == Data)
        {
            return;
        }
        ICharacter character = (Data as ICharacterWeapon)?.Character;
        int minRange = Data.Level?.Stats?.MinRange ?? 0;
        int maxRange = character != null ? Data.MaxRangeWithSkills(character) : (Data.Level?.Stats?.MaxRange ?? 0);
        UIText.Format(minRange == maxRange ? minRange.ToString() : string.Format("{0}-{1}", minRange, maxRange));
    }
}
}
