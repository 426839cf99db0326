/*
 * Reports availability only when an updatable level has both a current and a next update and their
 * related level limits differ. For example, limits of 5 and 5 give false.
 */
using Selrolor.Zombicide.Backend.Types;


namespace Selrolor.Zombicide.UI.Buildings.Levels {

    public class UIBuildingReleatedLevelLimitUpdateAvailability : UIAvailability<IBackendBuildingLevel> {

        protected override bool GetAvailability() {
            IBackendBuildingLevelUpdatable level = Data as IBackendBuildingLevelUpdatable;
            IBackendBuildingLevelUpdate current = level?.CurrentUpdate;
            IBackendBuildingLevelUpdate next = level?.NextUpdate;
            return current != null && next != null && !current.RealatedLevelLimit.Equals(next.RealatedLevelLimit);
        }
    }
}
