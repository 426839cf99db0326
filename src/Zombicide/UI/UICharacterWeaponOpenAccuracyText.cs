/*
 * Shows the door-opening accuracy as a rounded percentage, skill-adjusted when a character is
 * attached, otherwise the base value or 0; for example, 0.5 shows 50.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI
{
public class UICharacterWeaponOpenAccuracyText : UICharacterWeaponStat
{
    public override void Refresh()
    {
        if (null == UIText || null == Data)
        {
            return;
        }
        ICharacter character = (Data as ICharacterWeapon)?.Character;
        float accuracy = character != null ? Data.OpenAccuracyWithSkills(character) : (Data.Level?.Stats?.OpenDoorAccuracy ?? 0f);
        UIText.Format(Mathf.RoundToInt(accuracy * 100));
    }
}
}
