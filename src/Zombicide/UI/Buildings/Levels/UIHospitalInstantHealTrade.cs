/*
 * Closes the generic database trade promised-action, cost and status-switch classes over the
 * hospital instant-heal backend type, and adds no members of their own.
 */
using Selrolor.Zombicide.Backend.Hospitals;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI.Buildings.Levels
{
    public class UIHospitalInstantHealTradePromisedAction : UIDbTradePromisedAction<IBackendHospitalInstantHeal>
    {
    }

    public class UIHospitalInstantHealTradeCost : UIDbTradeCost<IBackendHospitalInstantHeal>
    {
    }

    public class UIHospitalInstantHealTradeStatusSwitch : UIDbTradeStatusSwitch<IBackendHospitalInstantHeal>
    {
    }
}
