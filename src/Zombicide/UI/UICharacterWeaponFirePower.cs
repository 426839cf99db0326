/*
 * Shows fire power as invariant-culture text. FirePowerHelper computes it with the character's
 * skills when the data carries a character, otherwise from the weapon alone.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI
{
public class UICharacterWeaponFirePower : UICharacterWeaponStat
{
    public override void Refresh()
    {
        if (null == UIText || null == Data)
        {
            return;
        }
        ICharacter character = (Data as ICharacterWeapon)?.Character;
        int firePower = character != null ? FirePowerHelper.WeaponWithSkillsFirePower(Data, character) : FirePowerHelper.WeaponFirePower(Data);
        UIText.Format(UINumbersConverter.Convert(firePower));
    }
}
}
