/*
 * Available only when the achievement is achieved but not yet received, so its reward can still be
 * claimed. With no achievement, a freshly constructed BackendInventoryAchievementState is
 * evaluated instead.
 */
using Selrolor.Zombicide.Backend.Achivements;
using Selrolor.Zombicide.Backend.Inventories.Achievements;

namespace Selrolor.Zombicide.UI
{
    public class UIAchievementToClaimAvailability : UIAvailability<IBackendAchievement>
    {
        public UIAchievementToClaimAvailability() { }

        protected override bool GetAvailability()
        {
            var achiemevementState = Data != null ? Data.GetAchievementState() : new BackendInventoryAchievementState();
            return achiemevementState.IsAchieved && !achiemevementState.IsReceived;
        }
    }
}
