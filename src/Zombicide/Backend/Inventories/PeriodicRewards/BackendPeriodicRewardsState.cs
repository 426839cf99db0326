using System;

namespace Selrolor.Zombicide.Backend.Inventories.PeriodicRewards
{
    /// <summary>
    /// State of a periodic reward (daily reward) in the inventory.
    /// </summary>
    public struct BackendPeriodicRewardsState
    {
        public BackendPeriodicRewardsStatus Status;

        /// <summary>
        /// Day of the cycle claimed last (0 when none is claimed in the current cycle).
        /// </summary>
        public int LastClaimDay;

        /// <summary>
        /// Day of the cycle claimed next.
        /// </summary>
        public int NextClaimDay;

        /// <summary>
        /// Number of days of the cycle.
        /// </summary>
        public int MaxDay;

        /// <summary>
        /// Time of the last claim (default when never claimed).
        /// </summary>
        public DateTime LastClaimTime;

        /// <summary>
        /// Seconds until the next day can be claimed (0 when it can be claimed now).
        /// </summary>
        public int NextClaimDuration;

        /// <summary>
        /// Seconds until the cycle starts again from its first day when nothing is claimed.
        /// </summary>
        public int NextRestartDuration;
    }
}
