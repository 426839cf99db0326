namespace Selrolor.Jaldator.Backend.Inventories.Achievements
{
    public enum BackendInventoryAchievementProgressStatus
    {
        Undefined = 0,
        NotAchieved,
        Achieved,
    }
}
