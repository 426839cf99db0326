/*
 * Shows max, min and critical damage for a weapon. The damage is skill-adjusted when a character
 * is attached, and the range scales it by the precision's regular-damage factors. The skill bonus
 * over base damage is also added to the critical value.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI
{
public class UICharacterWeaponDamageText : UICharacterWeaponStat
{
    public override void Refresh()
    {
        if (null == UIText || null == Data)
        {
            return;
        }
        ICharacter character = (Data as ICharacterWeapon)?.Character;
        var stats = Data.Level?.Stats;
        var precision = stats?.Precision;
        int damage = character != null ? Data.DamageWithSkills(character) : (stats?.Damage ?? 0);
        int bonus = damage - (stats?.Damage ?? 0);
        // For example, damage 10 with factors 1.2 and 0.8 gives 12 and 8; without a precision,
        // both equal the damage.
        int maxDamage = precision != null ? Mathf.RoundToInt(damage * precision.MaxRegularDamageFactor) : damage;
        int minDamage = precision != null ? Mathf.RoundToInt(damage * precision.MinRegularDamageFactor) : damage;
        UIText.Format(UINumbersConverter.Convert(maxDamage), UINumbersConverter.Convert(minDamage), UINumbersConverter.Convert((stats?.Critical ?? 0) + bonus));
    }
}
}
