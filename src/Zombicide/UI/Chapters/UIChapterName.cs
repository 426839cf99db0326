/*
 * Formats the installed chapter's number into the text. With no chapter installed, it formats 0
 * instead of skipping the update.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Chapters;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterName : UITextView<IBackendChapter>
    {
        public override void Refresh()
        {
            if (UIText != null)
            {
                UIText.Format(Data != null ? Data.StaticInfo.Number : 0);
            }
        }
    }
}
