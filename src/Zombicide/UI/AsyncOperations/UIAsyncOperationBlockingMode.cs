using System;

namespace Selrolor.Zombicide.UI.AsyncOperations
{
    /// <summary>
    /// Determines if UI should be blocked during asynchronous operation.
    /// </summary>
    [Flags]
    public enum UIAsyncOperationBlockingMode
    {
        NoBlocking = 0,
        InvisibleBlocking = 1 << 1,
        /// <summary>
        /// Value 6 includes the InvisibleBlocking bit, so HasFlag(InvisibleBlocking) is true for
        /// both.
        /// </summary>
        VisibleBlocking = InvisibleBlocking | (1 << 2)
    }
}
