/*
 * Binds the generic promised trade action to scavenge buyable data and adds no behaviour of its
 * own.
 */
using Selrolor.Zombicide.Backend.Scavenge;
using Selrolor.Zombicide.UI.DB.Trading;

namespace Selrolor.Zombicide.UI.Buildings.Levels
{
    public class UIScavengeBuyableSkipMissionAction : UIDbTradePromisedAction<IBackendScavengeBuyable>
    {
    }
}
