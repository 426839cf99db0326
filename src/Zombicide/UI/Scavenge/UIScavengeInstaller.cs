/*
 * On refresh, once the database is initialized, pushes the scavenge state and its buyable into the
 * child views. On dispose, it clears both of those types and the mission type.
 */
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Backend.Scavenge;

namespace Selrolor.Zombicide.UI.Scavenge
{
	public sealed class UIScavengeInstaller : UIInstallerByBackend
	{
		#region Overrides of UIInstaller

		public override void Dispose()
		{
			InstallInChildren<IBackendScavenge>(null);
			InstallInChildren<IBackendScavengeBuyable>(null);
		    InstallInChildren<IBackendMission>(null);
		}

		public override void Refresh()
		{
			// Before initialization nothing is installed, so the children keep their previous
			// data.
			if (!IsDbInitialized) return;

			var scavenge = Db.Scavenge;

			InstallInChildren(scavenge);
			InstallInChildren(scavenge.Buyable);
		}

		#endregion
	}
}
