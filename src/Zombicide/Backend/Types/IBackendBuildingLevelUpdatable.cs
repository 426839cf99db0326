/*
 * A building level that takes updates, sits in inventories and raises property changes.
 */
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IBackendBuildingLevelUpdatable :
        IBackendBuildingLevel,
        IUpdatable<IBackendBuildingLevelUpdate>,
        IInInventory,
        INotifyPropertyChanged
    {
    }
}
