namespace SRDebugger.Services
{
    /// <summary>
    /// Provides a way to access the debug triggers.
    /// </summary>
    public interface IDebugTriggerService
    {
        /// <summary>
        /// Gets/sets whether the debug trigger is enabled.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Gets/Sets the debug trigger position.
        /// </summary>
        PinAlignment Position { get; set; }
    }
}
