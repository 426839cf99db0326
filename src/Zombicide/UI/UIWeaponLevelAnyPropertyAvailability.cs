/*
 * Reports a weapon level as available when its stats have at least one of the listed flags set, or
 * a door-opening accuracy of at least 1.0; a missing level counts as unavailable.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI
{
    public class UIWeaponLevelAnyPropertyAvailability : UIAvailability<IWeaponLevel>
    {

        protected override bool GetAvailability()
        {
            if (Data == null)
            {
                return false;
            }

            return Data.Stats.AttackNoise
                   || Data.Stats.Dual
                   || Data.Stats.OpenDoorAccuracy >= 1.0f
                   || Data.Stats.Gunblade
                   || Data.Stats.Reload;
        }
    }
}
