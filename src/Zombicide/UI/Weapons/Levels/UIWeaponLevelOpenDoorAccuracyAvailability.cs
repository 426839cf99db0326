/*
 * Reports available only when the next level update strictly raises open-door accuracy over the
 * current level. No bound level, a level that is not updatable, or no increase all give false.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelOpenDoorAccuracyAvailability : UIAvailability<IWeaponLevel>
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

            if(null != nextUpdate)
            {
                return nextUpdate.Stats.OpenDoorAccuracy > Data.Stats.OpenDoorAccuracy;
            }

            return false;
        }
    }
}
