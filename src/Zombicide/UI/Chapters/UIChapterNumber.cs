/*
 * Formats the chapter number from the installed static info into the text. The text is left
 * unchanged when no static info is installed.
 */
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.UI;
using Selrolor.Zombicide.UI.Chapters;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterNumber : UITextView<IBackendChapterStaticInfo>
    {
        public override void Refresh()
        {
            if (UIText != null)
            {
                if (Data == null)
                {
                    return;
                }
                
                UIText.Format(Data.Number);
            }
        }
    }
}
