/*
 * Relates a building level to a player level, the experience points it grants, and a level limit.
 */
namespace Selrolor.Zombicide.Backend.Types
{
    public interface IBackendBuildingLevelRelations
    {
        int GrantingExperiencePoints { get; }
        int BuildingLevel { get; }
        int PlayerLevel { get; }
        int RealatedLevelLimit { get; }
    }
}
