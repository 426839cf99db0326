/*
 * Closes the generic refillable availability component over gacha catalog items.
 */
using Selrolor.Zombicide.Backend.Gachas;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI.Gachas
{
    public class UIGachaBuyTradeRefillablePresentAvailability : UIDbTradeRefillablePresentAvailability<IBackendGachasCatalogItem>
    {
    }
}
