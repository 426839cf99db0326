/*
 * An empty container subclass fixed to the IWeaponLevel type; all its behaviour comes from the
 * base class.
 */
using Selrolor.Zombicide.Backend.Types;
using Selrolor.Zombicide.UI.Weapons.Levels;

namespace Selrolor.Zombicide.UI
{
    public class UIWeaponLevelInstaller : UIContainer<IWeaponLevel>
    {
    }
}
