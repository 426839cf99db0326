namespace Selrolor.Zombicide.Backend.Inventories.PeriodicRewards
{
    /// <summary>
    /// Result of claiming the reward of a periodic reward: the rewards of the claimed day.
    /// </summary>
    public interface IBackendPeriodicRewardsClaimRewardTransaction : IBackendInventoryChanges
    {
    }
}
