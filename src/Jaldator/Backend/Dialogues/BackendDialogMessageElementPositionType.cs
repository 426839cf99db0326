namespace Selrolor.Jaldator.Backend.Dialogues
{
    public enum BackendDialogMessageElementPositionType
    {
        None = 0,
        Left,
        Right,
    }
}
