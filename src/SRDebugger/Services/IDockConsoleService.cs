namespace SRDebugger.Services
{
    /// <summary>
    /// Provides control of the console, if a console exists.
    /// </summary>
    public interface IDockConsoleService
    {
        /// <summary>
        /// Gets whether the console is visible.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets whether the console is currently expanded
        /// </summary>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Gets/Sets the console alignment (if a standalone console).
        /// </summary>
        ConsoleAlignment Alignment { get; set; }
    }
}
