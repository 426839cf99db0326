/*
 * Shows the building level's number as formatted text, or zero when no level is set.
 */
using Selrolor.Zombicide.Backend.Types;


namespace Selrolor.Zombicide.UI.Buildings {

    public class UIBuildingLevelNumber : UITextView<IBackendBuildingLevel> {

        public override void Refresh() {
            if (UIText != null) {
                UIText.Format(Data != null ? Data.Number : 0);
            }
        }

    }
}
