using Selrolor.Jaldator.Backend.Types;

namespace Selrolor.Jaldator.Backend.Dialogues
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
