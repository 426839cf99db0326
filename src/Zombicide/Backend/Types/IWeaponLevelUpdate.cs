namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// A weapon level as an update: bought to reach it, sold to scrap the weapon at it.
    /// </summary>
    public interface IWeaponLevelUpdate :
        IWeaponLevel,
        IUpdate,
        ISellable
    {
    }
}
