/*
 * Decides whether a weapon level counts as available in the update view, based on the state of its
 * update trade.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI.Building
{
    public class UIBuildingWeaponInUpdateAvailability : UIAvailability<IWeaponLevel>
    {
        protected override bool GetAvailability()
        {
            if (Data == null)
            {
                return false;
            }

            var tradeStatus = UIDbTradeHelpers.GetTradeState(Data, TradeOperation.Update).Status;
            // Only these three statuses pass; any other status, like a missing level, makes it
            // unavailable.
            return (tradeStatus == TradeStatus.Delivered || tradeStatus == TradeStatus.Done || tradeStatus == TradeStatus.Pending);
        }
    }
}
