using System.ComponentModel;
using Selrolor.Jaldator.Backend.Hospitals.Patients;
using Selrolor.Jaldator.Backend.Types;

namespace Selrolor.Jaldator.Backend.Hospitals
{
    public interface IBackendHospitalSlot : IId, INotifyPropertyChanged
    {
        bool IsAvailable { get; }
        bool IsEmpty { get; }
        int Number { get; }
        IBackendHospitalPatient Patient { get; }
        IBackendHospital Parent { get; }
    }
}
