/*
 * Hospital level data that adds a healing rate and a slot count to ILevel.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Hospitals.Levels
{
    public interface IBackendHospitalLevel : ILevel
    {
        int HealingRate { get; }
        int SlotsCount { get; }
    }
}
