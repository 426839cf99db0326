/*
 * Shows how much accuracy and critical probability the next level update adds over the current
 * level, as whole percentage-point differences. Nothing is written when no level is bound or the
 * level has no next update.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelAccuracyUpdate : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if (Data == null)
                    return;

                IWeaponLevelUpdate nextUpdate = null;

                if (Data is IWeaponLevelUpdatable)
                {
                    nextUpdate = (Data as IWeaponLevelUpdatable).NextUpdate;
                }

                if (nextUpdate != null)
                {
                    var currStats = Data?.Stats;
                    var currPrecision = currStats?.Precision;
                    // Each side falls back to 0 on its own when its precision is missing, so a
                    // missing current precision shows the whole next value as the gain.
                    var currAccuracy = null != currPrecision ? currStats.Accuracy : 0;
                    var currCritAccuracy = null != currPrecision ? currPrecision.CriticalProbability : 0;

                    var nextStats = nextUpdate?.Stats;
                    var nextPrecision = nextStats?.Precision;
                    var nextAccuracy = null != nextPrecision ? nextStats.Accuracy : 0;
                    var nextCritiAccuracy = null != nextPrecision ? nextPrecision.CriticalProbability : 0;

                    // For example, accuracy going from 0.6 to 0.75 prints 15, and a critical
                    // chance that stays at 0.1 prints 0.
                    UIText.Format(Mathf.RoundToInt((nextAccuracy - currAccuracy) * 100), Mathf.RoundToInt((nextCritiAccuracy - currCritAccuracy) * 100));
                }
            }
        }
    }
}
