/*
 * A weapon level with weapon level stats, the entity contract and weapon relations.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface IWeaponLevel :
        ILevel<IWeaponLevelStats>,
        IEntity,
        IWeaponLevelRelations
    {
    }
}
