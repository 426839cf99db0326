using System.ComponentModel;
using Selrolor.Jaldator.Backend.Types;

namespace Selrolor.Jaldator.Backend.Hospitals.Patients
{
    public interface IBackendHospitalPatient : IId, INotifyPropertyChanged
    {
        ICharacter Character { get; }
        int Damage { get; }
        int HealingDuration { get; }
        IBackendHospitalInstantHeal InstantHeal { get; }
        IBackendHospital Parent { get; }
       BackendHospitalPatientSatus Status { get; }
    }
}
