/*
 * True only when a layout exists and its CornerTopLeft text is non-empty. That is the same value
 * UIPromopackLabelText displays.
 */
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.UI.Promopacks
{
    public class UIPromopackLabelAvailability : UIAvailability<IBackendUILayoutPromopack>
    {
        protected override bool GetAvailability() {
            return Data != null && Data.CornerTopLeft != null && !string.IsNullOrEmpty(Data.CornerTopLeft);
        }
    }
}
