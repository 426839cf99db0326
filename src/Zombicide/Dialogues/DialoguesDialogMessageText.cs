/*
 * Shows the dialog message's text through the TextMeshPro view base, formatting null when there is
 * no message.
 */
using Selrolor.Zombicide.Backend.Dialogues;
using Selrolor.Zombicide.UI;

namespace Selrolor.Zombicide.Dialogues
{

    public sealed class DialoguesDialogMessageText : UITextMeshProView<IBackendDialogMessage>
    {
        #region UITextMeshProView<IBackendDialogMessage>

        public override void Refresh()
        {
            FormatText(Data != null ? Data.Text : null);
        }

        #endregion
    }
}
