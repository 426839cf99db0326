namespace SRDebugger.Services
{
    /// <summary>
    /// Delegate for handling console updates.
    /// </summary>
    /// <param name="console">Console that was updated.</param>
    public delegate void ConsoleUpdatedEventHandler(IConsoleService console);
}
