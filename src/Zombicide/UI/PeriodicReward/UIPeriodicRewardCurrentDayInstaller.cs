/*
 * Finds the reward day whose number equals the state's last claimed day. It installs that day into
 * child views both as a day and as a rewardable, then marks it as current.
 */
using Selrolor.Zombicide.Backend.PeriodicRewards;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.PeriodicReward
{
	public class UIPeriodicRewardCurrentDayInstaller : UIInstaller<IBackendPeriodicReward>
	{
		protected override void OnInstall(IBackendPeriodicReward value)
		{
			base.OnInstall(value);

			var days = value?.Days;
			var state = value?.GetPeriodicRewardState();

			// A non-null state means the reward itself was non-null.
			if (state == null)
			{
				return;
			}

			foreach (var day in days)
			{
				if (day.Day != state.LastClaimDay)
				{
					continue;
				}

				UIContainer<IBackendPeriodicRewardDay>.InstallInChildren(gameObject, day);
				UIContainer<IRewardable>.InstallInChildren(gameObject, day);
				RefreshDay();
				break;
			}
		}

		/// <summary>
		/// Installs fresh day data that always marks the day as current, and as claimed only when
		/// the caller passes true.
		/// </summary>
		public void RefreshDay(bool claimed = false)
		{
			var data = new UIPeriodicRewardDayData
			{
				IsClaimed = claimed,
				IsCurrent = true
			};

			UIContainer<UIPeriodicRewardDayData>.InstallInChildren(gameObject, data);
		}
	}
}
