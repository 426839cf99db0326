using System.Collections.Generic;

namespace SRDebugger.UI.Controls
{
    /// <summary>
    /// Callback for when pin entry is completed.
    /// </summary>
    /// <param name="result">Previously passed in pin.</param>
    /// <param name="didCancel">Was the pin input cancelled?</param>
    public delegate void PinEntryControlCallback(IList<int> result, bool didCancel);
}
