/*
 * Available when a state exists and either the restart duration is below 1 or the last claimed day
 * has reached the maximum day.
 */
using Selrolor.Zombicide.Backend.PeriodicRewards;

namespace Selrolor.Zombicide.UI.PeriodicReward
{
	public class UIPeriodicRewardLessThanDayAvailability : UIAvailability<IBackendPeriodicReward>
	{
		protected override bool GetAvailability()
		{
			var state = Data?.GetPeriodicRewardState();
			return state != null && (state.NextRestartDuration < 1 || !(state.LastClaimDay < state.MaxDay));
		}
	}
}
