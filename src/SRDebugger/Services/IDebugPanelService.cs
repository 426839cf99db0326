using System;

namespace SRDebugger.Services
{
    /// <summary>
    /// Provides control of the attached Debug Panel.
    /// </summary>
    public interface IDebugPanelService
    {
        /// <summary>
        /// Gets whether the Debug Panel is loaded.
        /// </summary>
        bool IsLoaded { get; }

        /// <summary>
        /// Gets whether the Debug Panel is visible.
        /// </summary>
        bool IsVisible { get; set; }

        /// <summary>
        /// Gets the currently active tab, or null if no tab is visible.
        /// </summary>
        DefaultTabs? ActiveTab { get; }

        /// <summary>
        /// Event that is fired when <see cref="IsVisible"/> changes.
        /// </summary>
        event Action<IDebugPanelService, bool> VisibilityChanged;

        /// <summary>
        /// Unloads the Debug Panel, frees resources being held.
        /// </summary>
        void Unload();

        /// <summary>
        /// Opens or focuses into a specific tab section
        /// </summary>
        /// <param name="tab">Tab to open.</param>
        void OpenTab(DefaultTabs tab);
    }
}
