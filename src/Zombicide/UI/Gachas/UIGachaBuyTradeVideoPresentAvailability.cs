/*
 * Closes the generic video availability component over gacha catalog items.
 */
using Selrolor.Zombicide.Backend.Gachas;
using Selrolor.Zombicide.UI.DB.Trading;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Gachas
{
    public class UIGachaBuyTradeVideoPresentAvailability : UIDbTradeVideoPresentAvailability<IBackendGachasCatalogItem>
    {
    }
}
