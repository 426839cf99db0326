/*
 * Reports availability from the day data's current flag.
 */
namespace Selrolor.Zombicide.UI.PeriodicReward
{
    public class UIPeriodicRewardDayDataCurrentAvailability : UIAvailability<UIPeriodicRewardDayData>
    {
        protected override bool GetAvailability()
        {
            return Data.IsCurrent;
        }
    }
}
