/*
 * Reports available exactly when a weapon is installed, and false when none is.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponAvailability : UIAvailability<IWeapon>
    {
        protected override bool GetAvailability()
        {
            return !(Data == null);
        }
    }
}
