/*
 * Raises OnExecuted each time a chapter is installed, right after the base install runs.
 */
using Selrolor.Zombicide.Backend.Chapters;

namespace Selrolor.Zombicide.UI.Chapters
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
