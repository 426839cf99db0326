using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI.Weapons.Levels
{
    /// <summary>
    /// Universal, User Interface weapon level interface
    /// </summary>
    public interface IUIWeaponLevel : IUIRefreshable
    {
        /// <summary>
        /// Gets/Sets the weapon level
        /// </summary>
        IWeaponLevel WeaponLevel { get; set; }
    }
}
