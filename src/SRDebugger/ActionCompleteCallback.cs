namespace SRDebugger
{
    /// <summary>
    /// A delegate for performing an action when a command has completed.
    /// </summary>
    /// <param name="success"></param>
    public delegate void ActionCompleteCallback(bool success);
}
