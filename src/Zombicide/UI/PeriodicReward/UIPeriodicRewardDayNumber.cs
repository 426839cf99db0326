/*
 * Shows the bound reward day's number, or 0 when no day is bound.
 */
using Selrolor.Zombicide.Backend.PeriodicRewards;
using Selrolor.Zombicide.Localization;

namespace Selrolor.Zombicide.UI.PeriodicReward
{
	public class UIPeriodicRewardDayNumber : UITextView<IBackendPeriodicRewardDay>
	{
		public override void Refresh()
		{
			base.Refresh();
			UIText.Format(Data?.Day ?? 0);
		}
	}
}
