/*
 * Exposes a settable array of backend weapons for list-style UI.
 */
using Selrolor.Zombicide.Backend.Types;

namespace Selrolor.Zombicide.UI
{
    public interface IWeaponsList
    {
        IWeapon[] WeaponsList { get; set; }
    }
}
