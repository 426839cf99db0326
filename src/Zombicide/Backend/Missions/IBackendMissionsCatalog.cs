/*
 * Combines a mission catalog with initialization and change notification, so consumers can load
 * missions and then watch them for updates.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Missions
{
    public interface IBackendMissionsCatalog :
        IBackendCatalog<IBackendMission>,
        IInitializable,
        INotifyPropertyChanged
    {
    }
}
