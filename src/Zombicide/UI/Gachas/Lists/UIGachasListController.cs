/*
 * Data set controller for gacha catalog items, adding nothing to the base element handling.
 */
using Selrolor.Zombicide.Backend.Gachas;
using Selrolor.Zombicide.UI.DataSets;

namespace Selrolor.Zombicide.UI.Gachas.Lists
{
    public sealed class UIGachasListController : UIDataSetController<IBackendGachasCatalogItem>
    {
    }
}
