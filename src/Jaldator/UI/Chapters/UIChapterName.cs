using Selrolor.Jaldator.Backend;
using Selrolor.Jaldator.Backend.Chapters;
using Selrolor.Jaldator.Localization;
using Selrolor.Jaldator.Localization.Unity;
using Selrolor.Jaldator.UI;
using Selrolor.Jaldator.UI.Chapters;

namespace Selrolor.Jaldator.UI.Chapters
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
