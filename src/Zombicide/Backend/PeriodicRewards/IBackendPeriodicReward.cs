/*
 * A periodic reward entity with a list of days, an order, and integer availability and reset
 * durations. It has a state query and a claim that resolves to a claim transaction.
 */
using Selrolor.Zombicide.Backend.Inventories.PeriodicRewards;
using Selrolor.Zombicide.Backend.Types;
using RSG;
using System.Collections.Generic;
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.PeriodicRewards
{
    public interface IBackendPeriodicReward : 
        IEntity,
        INotifyPropertyChanged
    {
        int AvailabilityDuration { get; }

        IList<IBackendPeriodicRewardDay> Days { get; }

        int Order { get; }

        int ResetDuration { get; }

        BackendPeriodicRewardState GetPeriodicRewardState();

        IPromise<IBackendPeriodicRewardsClaimRewardTransaction> ClaimPeriodicRewardReward();
    }
}
