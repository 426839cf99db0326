/*
 * Hospital contract that initializes, raises change notifications and exposes patients, slots, an
 * upgradable level and an instant-heal option; AddPatients takes characters paired with int values
 * and completes through a promise, while UpdateState runs synchronously.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Hospitals.Levels;
using Selrolor.Zombicide.Backend.Hospitals.Patients;
using Selrolor.Zombicide.Backend.Types;
using RSG;

namespace Selrolor.Zombicide.Backend.Hospitals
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
