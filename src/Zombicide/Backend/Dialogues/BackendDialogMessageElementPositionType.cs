/*
 * Side on which a dialog element sits, with None as the zero default.
 */
namespace Selrolor.Zombicide.Backend.Dialogues
{
    public enum BackendDialogMessageElementPositionType
    {
        None = 0,
        Left,
        Right,
    }
}
