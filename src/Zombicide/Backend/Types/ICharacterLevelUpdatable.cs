/*
 * A character level that accepts character level updates and raises property changes.
 */
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICharacterLevelUpdatable :
        ICharacterLevel,
        IUpdatable<ICharacterLevelUpdate>,
        INotifyPropertyChanged
    {
    }
}
