/*
 * Shows its target only when the weapon reload state exists and is not ready to shoot.
 */
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIIngameWeaponReloadNeeded : UIAvailability<BoardWeaponReload>
    {
        protected override bool GetAvailability()
        {
            if (Data == null)
                return false;
            return !Data.IsReadyToShoot;
        }
    }
}
