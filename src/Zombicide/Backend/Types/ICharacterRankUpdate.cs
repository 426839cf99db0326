/*
 * A character rank that is also an update. It notifies on change and requires a minimum character
 * level.
 */
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Backend.Inventories;
using RSG;
using System.ComponentModel;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface ICharacterRankUpdate :
        IEntity,
        INotifyPropertyChanged,
        IUpdate,
        ICharacterRank
    {
        int RequredCharacterLevel { get; }
    }
}
