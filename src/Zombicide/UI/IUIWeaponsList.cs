/*
 * A refreshable, disposable UI element whose content is an array of weapons.
 */
using Selrolor.Zombicide.Backend.Types;
using System;

namespace Selrolor.Zombicide.UI
{
    public interface IUIWeaponsList : IUIRefreshable, IDisposable
    {
        IWeapon[] WeaponsList { get; set; }
    }
}
