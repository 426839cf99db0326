using System.Collections.Generic;
using SRDebugger.UI.Controls;

namespace SRDebugger.Services
{
    /// <summary>
    /// Provides control over the pin entry UI.
    /// </summary>
    public interface IPinEntryService
    {
        /// <summary>
        /// Gets whether the pin entry UI is currently visible.
        /// </summary>
        bool IsShowingKeypad { get; }

        /// <summary>
        /// Shows the pin entry UI and sets the returned pin and message.
        /// </summary>
        /// <param name="requiredPin">Required pin to complete.</param>
        /// <param name="message">Message to show on Pin Entry.</param>
        /// <param name="callback">Callback to invoke when Pin Entry is finished.</param>
        /// <param name="allowCancel">Whether to allow cancel, or prevent user from closing without filling in a correct pin.</param>
        void ShowPinEntry(IList<int> requiredPin, string message, PinEntryCompleteCallback callback, bool allowCancel = true);

        /// <summary>
        /// Shows the pin entry UI and sets the returned pin and message.
        /// </summary>
        /// <param name="requiredPin">Required pin to complete.</param>
        /// <param name="message">Message to show on Pin Entry.</param>
        /// <param name="callback">Callback to invoke when Pin Entry is finished.</param>
        /// <param name="blockInput">No longer used, use the 5 parameter overload instead. This parameter is ignored.</param>
        /// <param name="allowCancel">Whether to allow cancel, or prevent user from closing without filling in a correct pin.</param>
        [System.Obsolete("blockInput param is deprecated (and ignored), please use overload without it.")]
        void ShowPinEntry(IList<int> requiredPin, string message, PinEntryCompleteCallback callback, bool blockInput,
            bool allowCancel);
    }
}
