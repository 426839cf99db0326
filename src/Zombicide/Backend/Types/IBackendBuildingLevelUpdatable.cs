using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// The current level of a building with all its level updates.
    /// </summary>
    public interface IBackendBuildingLevelUpdatable :
        IBackendBuildingLevel,
        IUpdatable<IBackendBuildingLevelUpdate>,
        IInInventory,
        INotifyPropertyChanged
    {
    }
}
