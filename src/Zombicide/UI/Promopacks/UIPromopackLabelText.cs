/*
 * Text view that writes the layout's CornerTopLeft, or an empty string, into its text. It does
 * nothing without a text component and does not call base.Refresh.
 */
using Selrolor.Zombicide.Backend.UI;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.UI.Promopacks
{
    public class UIPromopackLabelText : UITextView<IBackendUILayoutPromopack>
    {
        public override void Refresh()
        {
            if (null == UIText)
            {
                return;
            }

            UIText.Format(Data?.CornerTopLeft ?? string.Empty);
        }
    }
}
