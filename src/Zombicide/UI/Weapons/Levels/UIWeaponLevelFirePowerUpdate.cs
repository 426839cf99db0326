/*
 * Shows the fire power gained by the next level update, as the next value minus the current one
 * from FirePowerHelper. Nothing is written without a bound level or a next update.
 */
using UnityEngine;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Ingame;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    public class UIWeaponLevelFirePowerUpdate : UITextView<IWeaponLevel>
    {
        public override void Refresh()
        {
            if (null != UIText)
            {
                if (Data == null)
                    return;

                IWeaponLevelUpdate nextUpdate = (Data as IWeaponLevelUpdatable)?.NextUpdate;
                if (nextUpdate != null)
                {
                    // A lower fire power in the next update prints as a negative number.
                    var firePower = FirePowerHelper.WeaponFirePower(nextUpdate) - FirePowerHelper.WeaponFirePower(Data);

                    UIText.Format(firePower);
                }
            }
        }
    }
}
