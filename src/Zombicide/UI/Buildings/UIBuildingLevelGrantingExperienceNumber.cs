/*
 * Shows the experience points a building level grants. It skips the refresh entirely when no level
 * is set.
 */
using Selrolor.Zombicide.Backend.Types;


namespace Selrolor.Zombicide.UI.Buildings {

    public class UIBuildingLevelGrantingExperienceNumber : UITextView<IBackendBuildingLevel> {

        public override void Refresh() {
            if (Data == null) {
                return;
            }
            if (UIText != null) {
                IBackendBuildingLevelUpdatable level = Data as IBackendBuildingLevelUpdatable;
                int granting = 0;
                // A level not yet in inventory shows its current update's points. An owned level,
                // or one that is not updatable, shows the next update's points, or zero when there
                // is no next update.
                if (level != null && !level.IsInInventory) {
                    granting = level.CurrentUpdate.GrantingExperiencePoints;
                } else {
                    IBackendBuildingLevelUpdate update = level?.NextUpdate;
                    granting = update != null ? update.GrantingExperiencePoints : 0;
                }
                UIText.Format(granting);
            }
        }

    }
}
