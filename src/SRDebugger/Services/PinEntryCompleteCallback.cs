namespace SRDebugger.Services
{
    /// <summary>
    /// Delegate for handling the result of a pin entry.
    /// </summary>
    /// <param name="validPinEntered">True if the correct pin was entered. False if the pin panel was closed.</param>
    public delegate void PinEntryCompleteCallback(bool validPinEntered);
}
