/*
 * Installer typed for lists of gacha catalog items, with no added behaviour.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.Gachas;

namespace Selrolor.Zombicide.UI.Gachas.Lists
{
    public sealed class UIGachasListInstaller : UIInstaller<IList<IBackendGachasCatalogItem>>
    {
    }
}
