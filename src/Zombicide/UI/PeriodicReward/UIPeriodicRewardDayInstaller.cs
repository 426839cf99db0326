/*
 * Installs a reward day's rarity and its first currency reward into child views. It passes null or
 * a default value when no day or reward list is present.
 */
using Selrolor.Zombicide.Backend.Generic;
using Selrolor.Zombicide.Backend.PeriodicRewards;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.PeriodicReward
{
	public class UIPeriodicRewardDayInstaller : UIInstaller<IBackendPeriodicRewardDay>
	{
		protected override void OnInstall(IBackendPeriodicRewardDay value)
		{
			base.OnInstall(value);

			UIContainer<IRarity>.InstallInChildren(gameObject, value?.Rarity);
			var rewards = value?.GetRewards();
			// Only the first entry of the reward list is shown.
			UIContainer<BackendItemCount<ICurrency>>.InstallInChildren(gameObject, rewards != null ? rewards[0] : default(BackendItemCount<ICurrency>));
		}
	}
}
