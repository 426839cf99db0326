/*
 * One numbered hospital slot tied to its hospital that raises property-change notifications and
 * reports whether it is available, whether it is empty and which patient it holds.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Hospitals.Patients;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Hospitals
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
