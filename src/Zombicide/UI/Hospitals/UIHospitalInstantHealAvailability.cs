/*
 * Reports a hospital instant heal as available only while data is installed and its buy state's
 * status is Pending; otherwise it is unavailable.
 */
using Selrolor.Zombicide.Backend.Hospitals;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Hospitals
{
    public class UIHospitalInstantHealAvailability : UIAvailability<IBackendHospitalInstantHeal>
    {
        protected override bool GetAvailability()
        {
            return Data != null && ((IBuyable)Data).GetBuyState().Status == TradeStatus.Pending;
        }
    }
}
