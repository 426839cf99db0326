using Selrolor.Jaldator.Backend.Types;

namespace Selrolor.Jaldator.Backend.Hospitals.Levels
{
    public interface IBackendHospitalLevel : ILevel
    {
        int HealingRate { get; }
        int SlotsCount { get; }
    }
}
