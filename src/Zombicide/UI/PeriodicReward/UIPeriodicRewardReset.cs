/*
 * Shows the restart duration divided by 60 and rounded up, so 61 gives 2; shows 0 without a state.
 */
using Selrolor.Zombicide.Backend.PeriodicRewards;
using UnityEngine;

namespace Selrolor.Zombicide.UI.PeriodicReward
{
	public class UIPeriodicRewardReset : UITextView<IBackendPeriodicReward>
	{
		public override void Refresh()
		{
			base.Refresh();
			var state = Data?.GetPeriodicRewardState();
			UIText.Format(state != null ? Mathf.Ceil(state.NextRestartDuration / 60f) : 0);
		}
	}
}
