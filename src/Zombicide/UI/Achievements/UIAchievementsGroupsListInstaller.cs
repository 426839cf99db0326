/*
 * Refresh reads the BackendManager singleton and installs its achievement catalog, and that
 * catalog's list of groups, into child UI containers. With no backend it logs a warning and
 * installs nothing. Dispose installs null into the child container for gacha catalog item lists.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Gachas;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Achievements
{
	public sealed class UIAchievementsGroupsListInstaller : UIInstallerByBackend
	{
		public override void Dispose()
		{
			UIContainer<IList<IBackendGachasCatalogItem>>.InstallInChildren(this, null);
		}

		public override void Refresh()
		{
			BackendManager backend = Singleton<BackendManager>.Instance;

			if (backend == null)
			{
				Debug.LogWarning(Warning.GetMissingReferenceMsg(), this);
				return;
			}

			UIContainer<IBackendAchievementGroupsCatalog>.InstallInChildren(this, backend.Data.Achievements);
			UIContainer<IList<IBackendAchievementGroup>>.InstallInChildren(this, backend.Data.Achievements.Values);
		}
	}
}
