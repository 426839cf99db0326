/*
 * Adds a settable weapon level to the property availability base, with no logic of its own around
 * it.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelPropertyAvailability : UIPropertyAvailability, IUIWeaponLevel
    {
        public virtual IWeaponLevel WeaponLevel { get; set; }
    }
}
