/*
 * Shows a weapon's accuracy as a whole percentage. It uses the skill-adjusted value when the data
 * carries a character, otherwise the level's base accuracy or 0; for example, 0.756 shows 76.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI
{
public class UICharacterWeaponAccuracyText : UICharacterWeaponStat
{
    public override void Refresh()
    {
        if (null == UIText || null == Data)
        {
            return;
        }
        ICharacter character = (Data as ICharacterWeapon)?.Character;
        float accuracy = character != null ? Data.AccuracyWithSkills(character) : (Data.Level?.Stats?.Accuracy ?? 0f);
        UIText.Format(Mathf.RoundToInt(accuracy * 100));
    }
}
}
