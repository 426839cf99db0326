namespace Selrolor.Zombicide.Backend.Types
{
    /// <summary>
    /// A level of a building and the levels it relates to.
    /// </summary>
    public interface IBackendBuildingLevel :
        ILevel,
        IEntity,
        IBackendBuildingLevelRelations
    {
    }
}
