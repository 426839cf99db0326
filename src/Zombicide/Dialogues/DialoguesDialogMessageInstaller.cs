/*
 * Refreshes the dialog message view, then passes the message's character (null when there is no
 * message) to the character views under this object.
 */
using Selrolor.Zombicide.Backend.Dialogues;
using Selrolor.Zombicide.UI;
using UnityEngine;

namespace Selrolor.Zombicide.Dialogues
{
    public sealed class DialoguesDialogMessageInstaller : UIInstaller<IBackendDialogMessage>
    {
        #region UIInstaller<IBackendDialogMessage>

        public override void Refresh()
        {
            base.Refresh();

            UIContainer<Backend.Types.ICharacter>.InstallInChildren(this, Data != null ? Data.Character : null);
        }

        #endregion
    }
}
