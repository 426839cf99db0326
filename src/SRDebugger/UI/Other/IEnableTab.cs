namespace SRDebugger.UI.Other
{
    /// <summary>
    /// Allows a tab control to enable/disable it's associated tab.
    /// </summary>
    public interface IEnableTab
    {
        /// <summary>
        /// When false, the tab tied to this control is disabled.
        /// </summary>
        bool IsEnabled { get; }
    }
}
