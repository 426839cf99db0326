/*
 * Writes the current level's accuracy and critical probability into the text template, both as
 * whole percentages.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponAccuracyText : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                var stats = Data?.Stats;
                var precision = stats?.Precision;
                // Both values fall back to 0 when Data, Stats or Precision is null; otherwise a
                // critical chance of 0.3 prints as 30.
                var accuracy = null != precision ? stats.Accuracy : 0;
                var accuracyCriti = null != precision ? precision.CriticalProbability : 0;

                UIText.Format(Mathf.RoundToInt(accuracy * 100), Mathf.RoundToInt(accuracyCriti * 100));
            }
        }
    }
}
