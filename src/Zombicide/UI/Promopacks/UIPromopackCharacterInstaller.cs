/*
 * Installer that, after the base install, passes the layout's Character to ICharacter containers
 * in its children. It passes null when it is given no layout.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.UI.Promopacks
{
    public class UIPromopackCharacterInstaller : UIInstaller<IBackendUILayoutPromopack>
    {
        protected override void OnInstall(IBackendUILayoutPromopack value)
        {
            base.OnInstall(value);

            UIContainer<ICharacter>.InstallInChildren(this, value?.Character);
        }
    }
}
