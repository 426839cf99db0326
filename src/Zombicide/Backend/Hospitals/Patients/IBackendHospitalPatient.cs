/*
 * Hospital patient: the character being treated, its damage, healing duration and status, an
 * instant-heal option and its owning hospital, with change notification.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Hospitals.Patients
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
