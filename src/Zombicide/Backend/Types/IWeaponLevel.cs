namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// A level of a weapon: its stats and the building and character levels it relates to.
    /// </summary>
    public interface IWeaponLevel :
        ILevel<IWeaponLevelStats>,
        IEntity,
        IWeaponLevelRelations
    {
    }
}
