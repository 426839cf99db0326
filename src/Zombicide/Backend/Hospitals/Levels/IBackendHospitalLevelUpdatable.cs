/*
 * Hospital level that also lists every upgrade step together with the current and next steps, and
 * raises change notifications.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Hospitals.Levels
{
    public interface IBackendHospitalLevelUpdatable : IBackendHospitalLevel, INotifyPropertyChanged
    {
        IList<IBackendHospitalLevel> AllUpdates { get; }
        IBackendHospitalLevel CurrentUpdate { get; }
        IBackendHospitalLevel NextUpdate { get; }
    }
}
