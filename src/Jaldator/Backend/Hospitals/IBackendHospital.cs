using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Jaldator.Backend.Hospitals.Levels;
using Selrolor.Jaldator.Backend.Hospitals.Patients;
using Selrolor.Jaldator.Backend.Types;
using RSG;

namespace Selrolor.Jaldator.Backend.Hospitals
{
    public interface IBackendHospital : IInitializable, IId, INotifyPropertyChanged
    {
        IBackendHospitalInstantHeal InstantHeal { get; }
        IBackendHospitalLevelUpdatable Level { get; }
        IList<IBackendHospitalPatient> Patients { get; }
        IList<IBackendHospitalSlot> Slots { get; }

        IPromise AddPatients(IEnumerable<KeyValuePair<ICharacter, int>> addedPatients);
        void UpdateState();
    }
}
