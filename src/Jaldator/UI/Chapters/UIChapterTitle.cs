using Selrolor.Jaldator.Backend;
using Selrolor.Jaldator.Backend.Chapters;
using Selrolor.Jaldator.Localization;
using Selrolor.Jaldator.UI;
using Selrolor.Jaldator.UI.Chapters;

namespace Selrolor.Jaldator.UI.Chapters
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
