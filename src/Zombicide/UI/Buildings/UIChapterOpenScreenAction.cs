/*
 * Opens the mission list window, then installs the chapter and its static info into it; nothing
 * happens if the windows manager or that window is missing.
 */
using Selrolor.Zombicide.Backend.Chapters;

namespace Selrolor.Zombicide.UI.Buildings
{
    public class UIChapterOpenScreenAction : UIAction<IBackendChapter>
    {
        protected override void Execution()
        {
            var screen = UIWindowsManager.Instance != null ? UIWindowsManager.Instance.GetWindow(UIWindowID.mission_list) : null;
            if (screen != null)
            {
                screen.Open();

                UIContainer<IBackendChapter>.InstallInChildren(screen, Data);
                UIContainer<IBackendChapterStaticInfo>.InstallInChildren(screen, Data?.StaticInfo);
            }
        }
    }
}
