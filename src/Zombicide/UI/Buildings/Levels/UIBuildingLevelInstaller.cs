/*
 * Container for a building level, with no members beyond its generic base.
 */
using Selrolor.Zombicide.Backend.Types;


namespace Selrolor.Zombicide.UI.Buildings.Levels {

    public sealed class UIBuildingLevelInstaller : UIContainer<IBackendBuildingLevel> {

    }
}
