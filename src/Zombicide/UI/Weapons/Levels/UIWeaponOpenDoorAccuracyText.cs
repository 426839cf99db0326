/*
 * Writes open-door accuracy as a whole percentage, so 0.5 prints as 50, and prints 0 when the
 * level or its stats are missing.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponOpenDoorAccuracyText : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                var accuracy = Data?.Stats?.OpenDoorAccuracy ?? 0;

                UIText.Format(Mathf.RoundToInt(accuracy * 100));
            }
        }
    }
}
