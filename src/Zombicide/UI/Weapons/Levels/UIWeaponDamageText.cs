/*
 * Prints the current level's regular damage range and its critical damage as three template
 * arguments, in the order max, min, critical, with each value passed through UINumbersConverter.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponDamageText : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                var stats = Data?.Stats;
                var precision = stats?.Precision;
                var damage = null != precision ? stats.Damage : 0;
                var damageCriti = null != precision ? stats.Critical : 0;

                var regularDamage = damage;
                // Base damage is scaled by the precision factors and rounded, so 40 with factors
                // 0.75 and 1.25 gives 30 and 50. All three values are 0 when there is no
                // precision.
                var regularMinDamage = null != precision ? Mathf.RoundToInt(regularDamage * precision.MinRegularDamageFactor) : 0;
                var regularMaxDamage = null != precision ? Mathf.RoundToInt(regularDamage * precision.MaxRegularDamageFactor) : 0;

                UIText.Format(UINumbersConverter.Convert(regularMaxDamage), UINumbersConverter.Convert(regularMinDamage), UINumbersConverter.Convert(damageCriti));
            }
        }
    }
}
