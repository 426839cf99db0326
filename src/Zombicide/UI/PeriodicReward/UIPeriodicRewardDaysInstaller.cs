/*
 * Passes the reward's day list to child containers, or null when no reward is installed.
 */
using System.Collections.Generic;
using Selrolor.Zombicide.Backend.PeriodicRewards;

namespace Selrolor.Zombicide.UI.PeriodicReward
{
	public class UIPeriodicRewardDaysInstaller : UIInstaller<IBackendPeriodicReward>
	{
		protected override void OnInstall(IBackendPeriodicReward value)
		{
			base.OnInstall(value);

			UIContainer<IList<IBackendPeriodicRewardDay>>.InstallInChildren(gameObject, value?.Days);
		}
	}
}
