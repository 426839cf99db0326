/*
 * Reports true when the level's door-opening accuracy is at least 1: for example, 1.0 passes and
 * 0.5 does not. With no level installed it reports false.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponOpeningDoorPropertyAvailability : UIAvailability<IWeaponLevel>
    {
        protected override bool GetAvailability()
        {
            if (Data == null)
            {
                return false;
            }

            return Data.Stats.OpenDoorAccuracy >= 1;
        }
    }
}
