using System.ComponentModel;
using Selrolor.Zombicide.Backend.Catalogs;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Missions
{
    /// <summary>
    /// Catalog of the missions (story and scavenge) by id; reports the changes of its missions.
    /// </summary>
    public interface IBackendMissionsCatalog :
        IBackendCatalog<IBackendMission>,
        IInitializable,
        INotifyPropertyChanged
    {
    }
}
