/*
 * Reports true only when the installed weapon level has the Gunblade stat set; with no level
 * installed it reports false.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponGunbladePropertyAvailability : UIAvailability<IWeaponLevel>
    {
        protected override bool GetAvailability()
        {
            if (Data == null)
            {
                return false;
            }

            return Data.Stats.Gunblade;
        }
    }
}
