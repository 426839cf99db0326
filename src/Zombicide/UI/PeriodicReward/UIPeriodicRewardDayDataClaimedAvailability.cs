/*
 * Reports availability from the day data's claimed flag.
 */
namespace Selrolor.Zombicide.UI.PeriodicReward
{
    public class UIPeriodicRewardDayDataClaimedAvailability : UIAvailability<UIPeriodicRewardDayData>
    {
        protected override bool GetAvailability()
        {
            return Data.IsClaimed;
        }
    }
}
