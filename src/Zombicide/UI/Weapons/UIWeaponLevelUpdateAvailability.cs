/*
 * Reports whether a regular-mode update of the weapon level can start now. The level must be
 * updatable, funds and requirements must both be met, and no update may already be pending.
 */
namespace Selrolor.Zombicide.UI.Weapons
{
    using Selrolor.Zombicide.Backend.Types;

    public class UIWeaponLevelUpdateAvailability : UIAvailability<IWeaponLevel>
    {
        protected override bool GetAvailability()
        {
            if (Data == null)
            {
                return false;
            }

            var updatable = Data as IWeaponLevelUpdatable;

            if(updatable == null)
            {
                return false;
            }

            var possibilityState = updatable.GetUpdatePossibilityState(TradeMode.Regular);
            var tradeState = updatable.GetUpdateState();

            // A Delivered state still counts as available; only Pending blocks.
            return
                possibilityState.IsFundsAvailable &&
                possibilityState.IsSatisfiesRequirements &&
                !(tradeState.Status == TradeStatus.Pending)
                ;
        }
    }
}
