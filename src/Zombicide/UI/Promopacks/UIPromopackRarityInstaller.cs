/*
 * Installer whose Refresh passes the layout's Rarity, or null when there is no layout, to IRarity
 * containers in its children.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.UI.Promopacks
{
    public class UIPromopackRarityInstaller : UIInstaller<IBackendUILayoutPromopack>
    {
        public override void Refresh()
        {
            UIContainer<IRarity>.InstallInChildren(this, Data?.Rarity);
        }
    }
}
