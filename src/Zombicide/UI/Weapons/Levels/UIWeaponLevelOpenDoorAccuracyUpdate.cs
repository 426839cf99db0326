/*
 * Shows how many percentage points of door-opening accuracy the next level update adds, as the
 * rounded difference between the next stats and the current stats.
 */
namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    using Selrolor.Zombicide.Backend.Types;
    using UnityEngine;
    using UnityEngine.UI;

    public class UIWeaponLevelOpenDoorAccuracyUpdate : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (UIText != null)
            {
                if (Data == null)
                {
                    return;
                }

                // A level that is not updatable, or that has no next update, leaves the text
                // untouched.
                var update = (Data as IWeaponLevelUpdatable)?.NextUpdate;

                if (update != null)
                {
                    var currentStats = Data != null ? Data.Stats : null;

                    var currentOpenDoorAccuracy = currentStats != null ? currentStats.OpenDoorAccuracy : 0f;
                    var newStats = update != null? update.Stats : null;
                    var newOpenDoorAccuracy = newStats != null ? newStats.OpenDoorAccuracy : 0f;

                    // Example: current 0.25 and next 0.4 give (0.4 - 0.25) * 100 = 15.
                    UIText.Format(Mathf.RoundToInt((newOpenDoorAccuracy - currentOpenDoorAccuracy) * 100f ));
                }
            }
        }   
    }   
}
