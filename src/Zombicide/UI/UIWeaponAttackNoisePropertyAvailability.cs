/*
 * Reports true only when the installed weapon level has the attack-noise stat set; with no level
 * installed it reports false.
 */
namespace Selrolor.Zombicide.UI
{
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponAttackNoisePropertyAvailability : UIAvailability<IWeaponLevel>
    {
        protected override bool GetAvailability()
        {
            if (Data == null)
            {
                return false;
            }

            return Data.Stats.AttackNoise;
        }
    }
}
