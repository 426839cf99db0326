/*
 * Pairs a backend achievement with a backend achievement group.
 */
using Selrolor.Zombicide.Backend.Achivements;

namespace Selrolor.Zombicide.UI
{
    public struct UIAchievementGroupAchievement
    {
        public IBackendAchievement Achievement;
        public IBackendAchievementGroup AchievementGroup;
    }
}
