using Selrolor.Jaldator.Backend.Chapters;

namespace Selrolor.Jaldator.UI.Chapters
{
    public class UIChapterMissionsListLayoutRefreshAction : UIEvent<IBackendChapter>
    {
        protected override void OnInstall(IBackendChapter value)
        {
            base.OnInstall(value);
            OnExecuted.Invoke();
        }
    }
}
