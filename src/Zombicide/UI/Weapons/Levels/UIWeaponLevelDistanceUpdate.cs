/*
 * Shows range information for a level that has a next update, and writes nothing when there is no
 * bound level or no next update.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelDistanceUpdate : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if (Data == null)
                    return;

                IWeaponLevelUpdate nextUpdate = (Data as IWeaponLevelUpdatable)?.NextUpdate;
                if (nextUpdate != null)
                {
                    var minDist = Data.Stats.MinRange;
                    var maxDist = Data.Stats.MaxRange;

                    // When the current range is a single value, the current value itself is
                    // printed, not a difference. Otherwise the gain of each bound is printed, so a
                    // current 1-2 and a next 1-3 give "0-1".
                    if (minDist == maxDist)
                    {
                        UIText.Format(string.Format("{0}", minDist));
                    }
                    else
                    {
                        UIText.Format(string.Format("{0}-{1}", (nextUpdate.Stats.MinRange - Data.Stats.MinRange), (nextUpdate.Stats.MaxRange - Data.Stats.MaxRange)));
                    }
                }
            }
        }
    }
}
