/*
 * Fixed building data: its building and group kinds from constants, plus a name, a description and
 * properties.
 */
using Selrolor.Zombicide.Constants;

namespace Selrolor.Zombicide.Backend.Types
{
    public interface IBackendBuildingStaticInfo :
        IEntity,
        IId,
        IProperties
    {
        ConstantsBuildings.Building Building { get; }
        string Description { get; }
        ConstantsBuildings.Group Group { get; }
        string Name { get; }
    }
}
