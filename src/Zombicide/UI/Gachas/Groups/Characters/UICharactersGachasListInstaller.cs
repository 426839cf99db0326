/*
 * On refresh, installs the backend's gacha collection into the children, or logs a warning when
 * the backend manager is absent. Dispose installs null, so the children release the list.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Gachas;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Gachas.Groups.Characters
{
    public sealed class UICharactersGachasListInstaller : UIInstallerByBackend
    {
		public override void Dispose()
		{
			UIContainer<IList<IBackendGachasCatalogItem>>.InstallInChildren(this, null);
		}

		public override void Refresh()
        {
            var backendManager = Singleton<BackendManager>.Instance;
            if (backendManager == null)
            {
                Debug.LogWarning(Warning.GetMissingReferenceMsg(), this);
                return;
            }

            UIContainer<IList<IBackendGachasCatalogItem>>.InstallInChildren(this, backendManager.Data.Gachas.Values);
        }
    }
}
