/*
 * Reports available exactly when the bound level implements IWeaponLevelUpdatable and has a next
 * update; a null level gives false.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelUpgradeAvailability : UIAvailability<IWeaponLevel>
    {
        protected override bool GetAvailability()
        {
            if (Data == null)
                return false;

            IWeaponLevelUpdate nextUpdate = null;

            if (Data is IWeaponLevelUpdatable)
            {
                nextUpdate = (Data as IWeaponLevelUpdatable).NextUpdate;
            }

            return nextUpdate != null;
        }
    }
}
