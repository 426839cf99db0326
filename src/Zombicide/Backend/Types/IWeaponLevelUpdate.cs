/*
 * A weapon level that is also a buyable update and sellable.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface IWeaponLevelUpdate :
        IWeaponLevel,
        IUpdate,
        ISellable
    {
    }
}
