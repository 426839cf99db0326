/*
 * When the data is a character weapon with its own Weapon, that weapon is used, otherwise the data
 * itself. Dice come from DicesWithSkillsAndDual for the character, or from base stats without one.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI
{
public class UICharacterWeaponDiceTextWithDual : UICharacterWeaponStat
{
    public override void Refresh()
    {
        if (null == UIText || null == Data)
        {
            return;
        }
        ICharacter character = (Data as ICharacterWeapon)?.Character;
        IWeapon weapon = (Data as ICharacterWeapon)?.Weapon ?? Data;
        int dice = character != null ? weapon.DicesWithSkillsAndDual(character) : (Data.Level?.Stats?.Dice ?? 0);
        UIText.Format(dice);
    }
}
}
