/*
 * Gameplay configuration for one mission: level, character count, spawn deck and zombie
 * multiplier, boolean HUD and action flags, and three integer thresholds.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Missions
{
    public interface IBackendMissionIngameSettings
    {
        string Level { get; }
        int CharactersCount { get; }
        ISpawnDeck SpawnDeck { get; }
        decimal ZombiesMultiplier { get; }

        bool FleeEnabled { get; }
        bool HealthPointsEnabled { get; }
        bool ObjectiveBarEnabled { get; }
        bool ResultEnabled { get; }

        /// <summary>
        /// The five Allowed flags are independent booleans. A mission can therefore permit
        /// MoveAllowed while CombatAllowed is false.
        /// </summary>
        bool MakeNoiseAllowed { get; }
        bool SearchAllowed { get; }
        bool OpenDoorAllowed { get; }
        bool CombatAllowed { get; }
        bool MoveAllowed { get; }

        int LvlYellow { get; }
        int LvlOrange { get; }
        int LvlRed { get; }
    }
}
