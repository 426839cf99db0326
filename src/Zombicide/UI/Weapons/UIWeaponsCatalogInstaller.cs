/*
 * Once the backend database is initialized, installs its weapons catalog into child containers on
 * each refresh; before that, refreshing does nothing.
 */
using Selrolor.Zombicide.Backend.Weapons;

namespace Selrolor.Zombicide.UI.Weapons
{
    public class UIWeaponsCatalogInstaller : UIInstallerByBackend<IBackendWeaponsCatalog>
    {
        public override void Refresh()
        {
            if (!IsDbInitialized)
            {
                return;
            }
    
            UIContainer<IBackendWeaponsCatalog>.InstallInChildren(this, Db.Weapons);
        }
    }
}
