using Selrolor.Zombicide.Backend.Inventories.PeriodicRewards;

namespace Selrolor.Zombicide.Backend.PeriodicRewards
{
    /// <summary>
    /// State of a periodic reward as the screens show it: whether a day can be claimed, the days claimed and to claim,
    /// and the time until the next claim.
    /// </summary>
    public class BackendPeriodicRewardState
    {
        public BackendPeriodicRewardState(BackendPeriodicRewardsState state)
        {
            Status = state.Status;
            LastClaimDay = state.LastClaimDay;
            NextClaimDay = state.NextClaimDay;
            MaxDay = state.MaxDay;
            NextRestartDuration = state.NextClaimDuration;
        }

        public BackendPeriodicRewardsStatus Status { get; private set; }

        /// <summary>
        /// Day of the cycle claimed last (0 when none).
        /// </summary>
        public int LastClaimDay { get; private set; }

        /// <summary>
        /// Day of the cycle claimed next.
        /// </summary>
        public int NextClaimDay { get; private set; }

        /// <summary>
        /// Number of days of the cycle.
        /// </summary>
        public int MaxDay { get; private set; }

        /// <summary>
        /// Seconds until the next day can be claimed (0 when it can be claimed now).
        /// </summary>
        public int NextRestartDuration { get; private set; }
    }
}
