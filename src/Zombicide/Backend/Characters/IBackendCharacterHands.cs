/*
 * Identified, change-notifying view of one character's left and right hand slots, linked back to
 * that character.
 */
using System.ComponentModel;
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Characters
{
    public interface IBackendCharacterHands : ICharacterHands, IId, INotifyPropertyChanged
    {
        ICharacter Character { get; }
        BackendCharacterHandSlot LeftHand { get; }
        BackendCharacterHandSlot RightHand { get; }
    }
}
