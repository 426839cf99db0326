/*
 * Shows how much the related level limit grows from the current update to the next. For example,
 * current 5 and next 8 show 3. It shows zero when either update is missing or the level is not
 * updatable.
 */
using Selrolor.Zombicide.Backend.Types;


namespace Selrolor.Zombicide.UI.Buildings.Levels {

    public class UIBuildingReleatedLevelLimitUpdate : UITextView<IBackendBuildingLevel> {

        public override void Refresh() {
            if (UIText != null) {
                IBackendBuildingLevelUpdatable level = Data as IBackendBuildingLevelUpdatable;
                IBackendBuildingLevelUpdate current = level?.CurrentUpdate;
                IBackendBuildingLevelUpdate next = level?.NextUpdate;
                UIText.Format(current != null && next != null ? next.RealatedLevelLimit - current.RealatedLevelLimit : 0);
            }
        }
    }
}
