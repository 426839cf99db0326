/*
 * Shows what the next level update adds to maximum regular damage, minimum regular damage and
 * critical damage, in that template order. Each side rounds its own min and max before the
 * subtraction, so the gain shown is the difference of the rounded values. Nothing is written
 * without a bound level and a next update.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelDamageUpdate : UITextView<IWeaponLevel>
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
                    var currStats = Data?.Stats;
                    var currPrecision = currStats?.Precision;
                    var currDamage = null != currPrecision ? currStats.Damage : 0;
                    var currCriticalDamage = null != currPrecision ? currStats.Critical : 0;

                    var currRegularDamage = currDamage;
                    // The current min and max are 0 when the current precision is missing, and the
                    // next side does the same below.
                    var currRegularMinDamage = null != currPrecision ? Mathf.RoundToInt(currRegularDamage * currPrecision.MinRegularDamageFactor) : 0;
                    var currRegularMaxDamage = null != currPrecision ? Mathf.RoundToInt(currRegularDamage * currPrecision.MaxRegularDamageFactor) : 0;

                    var nextStats = nextUpdate?.Stats;
                    var nextPrecision = nextStats?.Precision;
                    var nextDamage = null != nextPrecision ? nextStats.Damage : 0;
                    var nextCriticalDamage = null != nextPrecision ? nextStats.Critical : 0;

                    var nextRegularDamage = nextDamage;
                    var nextRegularMinDamage = null != nextPrecision ? Mathf.RoundToInt(nextRegularDamage * nextPrecision.MinRegularDamageFactor) : 0;
                    var nextRegularMaxDamage = null != nextPrecision ? Mathf.RoundToInt(nextRegularDamage * nextPrecision.MaxRegularDamageFactor) : 0;

                    // For example, damage going from 40 to 48 with a max factor of 1.25 gives 50
                    // and 60, so the max gain is 10. Unlike the plain damage text, these numbers
                    // are not passed through UINumbersConverter.
                    UIText.Format((nextRegularMaxDamage - currRegularMaxDamage), (nextRegularMinDamage - currRegularMinDamage), (nextCriticalDamage - currCriticalDamage));
                }
            }
        }
    }
}
