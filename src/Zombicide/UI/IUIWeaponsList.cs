using Selrolor.Zombicide.Backend.Types;
using System;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Universal, user interface weapons list interface
    /// </summary>
    public interface IUIWeaponsList : IUIRefreshable, IDisposable
    {
        /// <summary>
        /// Gets/Sets the weapons list
        /// </summary>
        IWeapon[] WeaponsList { get; set; }
    }
}
