/*
 * Available for days marked neither current nor next, whatever their claimed flag.
 */
namespace Selrolor.Zombicide.UI.PeriodicReward
{
	public class UIPeriodicRewardDayRegularAvailability : UIAvailability<UIPeriodicRewardDayData>
	{
		protected override bool GetAvailability()
		{
			return !Data.IsNext && !Data.IsCurrent;
		}
	}
}
