using System;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Universal, user interface refreshable interface
    /// </summary>
    public interface IUIRefreshable : IDisposable
    {
        /// <summary>
        /// Method for refreshing user interface elements state
        /// </summary>
        void Refresh();
    }
}
