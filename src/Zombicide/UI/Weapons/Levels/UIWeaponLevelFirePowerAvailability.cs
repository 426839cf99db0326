/*
 * Reports available only when the bound level has a next update whose fire power, per
 * FirePowerHelper, is strictly greater than the current level's. A null level, a level that is not
 * updatable, or equal fire power all give false.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelFirePowerAvailability : UIAvailability<IWeaponLevel>
    {
        protected override bool GetAvailability()
        {
            if (null == Data)
                return false;

            IWeaponLevelUpdate nextUpdate = null;

            if (Data is IWeaponLevelUpdatable)
            {
                nextUpdate = (Data as IWeaponLevelUpdatable).NextUpdate;
            }

            if (null != nextUpdate)
            {
                return FirePowerHelper.WeaponFirePower(nextUpdate) > FirePowerHelper.WeaponFirePower(Data);
            }

            return false;
        }
    }
}
