/*
 * Snapshot built by GetPeriodicRewardState; day numbers are 1-based, with 0 meaning none, and both
 * durations are whole seconds clamped at 0.
 */
using System;

namespace Selrolor.Zombicide.Backend.Inventories.PeriodicRewards
{
    public struct BackendPeriodicRewardsState
    {
        public BackendPeriodicRewardsStatus Status;

        public int LastClaimDay;

        public int NextClaimDay;

        public int MaxDay;

        public DateTime LastClaimTime;

        // Durations in seconds.
        public int NextClaimDuration;

        public int NextRestartDuration;
    }
}
