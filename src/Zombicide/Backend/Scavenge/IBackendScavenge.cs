/*
 * Interface for scavenge mode. It holds a buyable, the current mission and the chosen difficulty,
 * reports which difficulties are open and which building level each needs, and can skip a mission.
 */
using Selrolor.Zombicide.Backend.Types;
using RSG;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.Scavenge
{
    public interface IBackendScavenge :
        IId,
        IInitializable,
        INotifyPropertyChanged
    {
        IBackendScavengeBuyable Buyable { get; }
        IBackendMission CurrentMission { get; }
        ConstantsDifficulties.Difficulty Difficulty { get; }

        int GetRequiredBuildingLevel(ConstantsDifficulties.Difficulty difficulty);
        bool IsDifficultyAvaliable(ConstantsDifficulties.Difficulty difficulty);
        /// <summary>
        /// SetDifficulty and UpdateState return nothing, while SkipMission returns a promise.
        /// </summary>
        void SetDifficulty(ConstantsDifficulties.Difficulty difficulty);
        IPromise SkipMission();
        void UpdateState();
    }
}
