/*
 * Names the achievement change set as its own type without adding members to
 * IBackendInventoryChanges.
 */
namespace Selrolor.Zombicide.Backend.Inventories.Achievements
{
    public interface IBackendUpdateAchievementProgressTransaction : IBackendInventoryChanges
    {
    }
}
