using Selrolor.Jaldator.Backend.Chapters;
using Selrolor.Jaldator.UI;
using Selrolor.Jaldator.UI.Chapters;

namespace Selrolor.Jaldator.UI.Chapters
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
