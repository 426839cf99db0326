/*
 * Copies a periodic rewards state into a snapshot whose setters are private, and exposes the
 * next-claim duration under the name NextRestartDuration.
 */
using Selrolor.Zombicide.Backend.Inventories.PeriodicRewards;

namespace Selrolor.Zombicide.Backend.PeriodicRewards
{
    public class BackendPeriodicRewardState
    {
        /// <summary>
        /// The state is read directly, so a null state throws here.
        /// </summary>
        public BackendPeriodicRewardState(BackendPeriodicRewardsState state)
        {
            Status = state.Status;
            LastClaimDay = state.LastClaimDay;
            NextClaimDay = state.NextClaimDay;
            MaxDay = state.MaxDay;
            NextRestartDuration = state.NextClaimDuration;
        }

        public BackendPeriodicRewardsStatus Status { get; private set; }

        public int LastClaimDay { get; private set; }

        public int NextClaimDay { get; private set; }

        public int MaxDay { get; private set; }

        // Seconds until the next day can be claimed.
        public int NextRestartDuration { get; private set; }
    }
}
