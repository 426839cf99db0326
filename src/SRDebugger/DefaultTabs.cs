namespace SRDebugger
{
    /// <summary>
    /// Default tabs supplied with the Debug Panel.
    /// </summary>
    public enum DefaultTabs
    {
        /// <summary>
        /// System info tab.
        /// </summary>
        SystemInformation,

        /// <summary>
        /// Options tab.
        /// </summary>
        Options,

        /// <summary>
        /// Console tab.
        /// </summary>
        Console,

        /// <summary>
        /// Profiler tab.
        /// </summary>
        Profiler,

        /// <summary>
        /// Bug Reporter tab.
        /// </summary>
        BugReporter
    }
}
