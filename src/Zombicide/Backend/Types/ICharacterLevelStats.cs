/*
 * Per-level character statistics: booster and crate capacities, damage bonus, health and a
 * two-hands flag.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICharacterLevelStats :
        ILevelStats
    {
        int BoostersCapacity { get; }
        int CratesCapacity { get; }
        int DamageBonus { get; }
        int Health { get; }
        bool TwoHands { get; }
    }
}
