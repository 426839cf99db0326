/*
 * Shows the related level limit of an updatable building level as formatted text. A level that is
 * not updatable shows zero instead.
 */
using Selrolor.Zombicide.Backend.Types;


namespace Selrolor.Zombicide.UI.Buildings.Levels {

    public class UIBuildingReleatedLevelLimit : UITextView<IBackendBuildingLevel> {

        public override void Refresh() {
            if (UIText != null) {
                IBackendBuildingLevelUpdatable level = Data as IBackendBuildingLevelUpdatable;
                int relatedLevelLimit = level != null ? level.RealatedLevelLimit : 0;
                UIText.Format(relatedLevelLimit);
            }
        }
    }
}
