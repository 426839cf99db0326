namespace Selrolor.Zombicide.Backend.Inventories.Achievements
{
    /// <summary>
    /// Result of an update of achievements (progress, completion, reset or reward claim): the rewards received, if any.
    /// </summary>
    public interface IBackendUpdateAchievementProgressTransaction : IBackendInventoryChanges
    {
    }
}
