using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// The current level of a character with all its level updates.
    /// </summary>
    public interface ICharacterLevelUpdatable :
        ICharacterLevel,
        IUpdatable<ICharacterLevelUpdate>,
        INotifyPropertyChanged
    {
    }
}
