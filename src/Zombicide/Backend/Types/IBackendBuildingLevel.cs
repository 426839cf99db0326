/*
 * Joins level, entity and building relation contracts; adds no members.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface IBackendBuildingLevel :
        ILevel,
        IEntity,
        IBackendBuildingLevelRelations
    {
    }
}
