/*
 * Looks up the chapter's "loc_name" property, localizes it and writes the result into the text.
 * Nothing changes when there is no chapter or no text component.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Chapters;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterTitle : UITextView<IBackendChapter>
    {
        public override void Refresh()
        {
            if (UIText != null)
            {
                if (Data == null)
                {
                    return;
                }
                
                UIText.Format(LocalizationManager.Localize(Data.Properties.GetStringSafely("loc_name")));
            }
        }
    }
}
