/*
 * Reports availability from the day data's next flag.
 */
namespace Selrolor.Zombicide.UI.PeriodicReward
{
    public class UIPeriodicRewardDayDataNextAvailability : UIAvailability<UIPeriodicRewardDayData>
    {
        protected override bool GetAvailability()
        {
            return Data.IsNext;
        }
    }
}
