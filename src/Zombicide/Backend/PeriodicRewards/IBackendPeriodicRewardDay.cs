/*
 * One day of a periodic reward: its day number, its rarity and its rewards.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.PeriodicRewards
{
    public interface IBackendPeriodicRewardDay :
        IEntity,
        IRewardable
    {
        int Day { get; }
        IRarity Rarity { get; }
    }
}
