namespace SRDebugger
{
    /// <summary>
    /// Delegate for the <see cref="SRDebug.VisibilityChanged"/> event.
    /// </summary>
    public delegate void VisibilityChangedDelegate(bool isVisible);
}
