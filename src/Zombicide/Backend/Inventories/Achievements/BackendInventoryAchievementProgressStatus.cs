/*
 * Achievement progress state: Undefined is 0, NotAchieved 1 and Achieved 2.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Achievements
{
    public enum BackendInventoryAchievementProgressStatus
    {
        Undefined = 0,
        NotAchieved,
        Achieved,
    }
}
