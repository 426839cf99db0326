using System.ComponentModel;
using Selrolor.Jaldator.Backend.Types;

namespace Selrolor.Jaldator.Backend.Characters
{
    public interface IBackendCharacterHands : ICharacterHands, IId, INotifyPropertyChanged
    {
        ICharacter Character { get; }
        BackendCharacterHandSlot LeftHand { get; }
        BackendCharacterHandSlot RightHand { get; }
    }
}
