/*
 * Shows the current level's firing range as text, and skips the update while no level is bound.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponDistanceText : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if (Data == null)
                    return;
                
                UIText.Format(DistanceToText());
            }
        }

        string DistanceToText()
        {
            var minDist = Data.Stats.MinRange;
            var maxDist = Data.Stats.MaxRange;

            // Equal bounds collapse to a single number, so 1 and 1 give "1"; otherwise 0 and 2
            // give "0-2".
            if (minDist == maxDist)
            {
                return string.Format("{0}", minDist);
            }
            else
            {
                return string.Format("{0}-{1}", minDist, maxDist);
            }
        }
    }
}
