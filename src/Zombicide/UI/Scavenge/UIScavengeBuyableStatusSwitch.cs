/*
 * Binds the generic trade status switch to the scavenge data, with no logic of its own.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Scavenge;
using Selrolor.Zombicide.Tools;
using Selrolor.Zombicide.UI.DB.Trading;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Scavenge
{
    public class UIScavengeBuyableStatusSwitch : UIDbTradeStatusSwitch<IBackendScavenge>
    {
    }
}
