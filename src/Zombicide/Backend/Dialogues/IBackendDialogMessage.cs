/*
 * One dialog message: its text, speaking character and parent dialog, where the bubble and the
 * character are placed on the left or right, and two prefab strings.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.Backend.Dialogues
{
    public interface IBackendDialogMessage : IId
    {
        BackendDialogMessageElementPositionType BubblePosition { get; }
        ICharacter Character { get; }
        BackendDialogMessageElementPositionType CharacterPosition { get; }
        IBackendDialog Parent { get; }
        string MessagePrefab { get; }
        string Prefab { get; }
        string Text { get; }
    }
}
