using Selrolor.Zombicide.Backend.Types;
using System;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Universal, user interface weapon interface
    /// </summary>
    public interface IUIWeapon : IUIRefreshable, IDisposable
    {
        /// <summary>
        /// Gets/Sets weapon to display
        /// </summary>
        IWeapon Weapon { get; set; }
    }
}
