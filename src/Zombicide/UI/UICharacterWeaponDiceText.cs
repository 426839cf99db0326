/*
 * Shows the weapon's dice count. With an attached character, the helper adds skills and dual from
 * the character's rank and level; otherwise it shows the level's base dice, or 0.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI
{
public class UICharacterWeaponDiceText : UICharacterWeaponStat
{
    public override void Refresh()
    {
        if (null == UIText || null == Data)
        {
            return;
        }
        ICharacter character = (Data as ICharacterWeapon)?.Character;
        int dice = character != null ? WeaponWithSkillsHelper.DicesWithSkillsAndDual(Data, character.Rank, character.Level, null) : (Data.Level?.Stats?.Dice ?? 0);
        UIText.Format(dice);
    }
}
}
