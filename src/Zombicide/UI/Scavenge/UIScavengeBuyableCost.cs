/*
 * Binds the generic trade cost view to scavenge buyable data. The base class produces the whole
 * cost display.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.Scavenge;
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.DB.Trading;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Scavenge
{
    public class UIScavengeBuyableCost : UIDbTradeCost<IBackendScavengeBuyable>
    {
    }
}
