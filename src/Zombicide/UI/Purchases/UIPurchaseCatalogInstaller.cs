/*
 * On each refresh, pushes the backend purchase catalog into the child views, passing null when
 * there is no backend manager instance.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Tools;

namespace Selrolor.Zombicide.UI.Purchases
{
    public class UIPurchaseCatalogInstaller : UIInstallerByBackend
    {
		#region Overrides of UIInstaller

		public override void Refresh()
		{
            var backendManager = Singleton<BackendManager>.Instance;
            var catalog = backendManager != null ? backendManager.Data.Purchases : null;

		    InstallInChildren(catalog);
		}

		#endregion
    }
}
