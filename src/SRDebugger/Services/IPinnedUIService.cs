using System;
using SRDebugger.Internal;

namespace SRDebugger.Services
{
    /// <summary>
    /// Provides control over the pinned UI rows.
    /// </summary>
    public interface IPinnedUIService
    {
        /// <summary>
        /// Signals that an option's pin state changed; the bool carries that option's state, so
        /// listeners need not query HasPinned.
        /// </summary>
        event Action<OptionDefinition, bool> OptionPinStateChanged;

        /// <summary>
        /// Gets/Sets whether the options row is visible.
        /// </summary>
        bool IsProfilerPinned { get; set; }

        /// <summary>
        /// Pins a specific option to the UI. If the option is already pinned, it will be moved to a new location and updated.
        /// </summary>
        /// <param name="option">Option to pin.</param>
        /// <param name="order">Numeric value to determine ordering within the UI (lower is higher, -1 will insert at the top).</param>
        void Pin(OptionDefinition option, int order = -1);

        /// <summary>
        /// Unpins and hides a specific option. If the option isn't pinned no action is taken.
        /// </summary>
        /// <param name="option">Option to unpin.</param>
        void Unpin(OptionDefinition option);

        /// <summary>
        /// Unpins all options and hides the pinned options UI.
        /// </summary>
        void UnpinAll();

        /// <summary>
        /// Returns true if the specified option is currently pinned.
        /// </summary>
        bool HasPinned(OptionDefinition option);
    }
}
