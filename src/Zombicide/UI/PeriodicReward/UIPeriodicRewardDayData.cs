/*
 * Display flags for one periodic reward day: claimed, current or next.
 */
namespace Selrolor.Zombicide.UI.PeriodicReward
{
    public struct UIPeriodicRewardDayData
    {
        public bool IsClaimed;
        public bool IsCurrent;
        public bool IsNext;
    }
}
