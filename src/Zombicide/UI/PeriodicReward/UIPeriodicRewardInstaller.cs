/*
 * Installs the backend's current periodic reward into child views. It stops only when the database
 * or its reward collection is missing, so a null current reward is still installed.
 */
using Selrolor.Zombicide.Backend.PeriodicRewards;

namespace Selrolor.Zombicide.UI.PeriodicReward
{
	public class UIPeriodicRewardInstaller : UIInstallerByBackend
	{
		public override void Refresh()
		{
			var periodicRewards = Db?.PeriodicReward;
			var periodicReward = periodicRewards?.GetCurrentPeriodicReward();

			if (periodicRewards == null)
			{
				return;
			}

			UIContainer<IBackendPeriodicReward>.InstallInChildren(gameObject, periodicReward);
		}
	}
}
