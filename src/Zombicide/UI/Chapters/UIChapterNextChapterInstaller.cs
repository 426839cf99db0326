/*
 * Picks one story chapter to present as the next one and installs both the chapter and its static
 * info into child views. Chapters are walked in backend order while the previous one is tracked.
 * The first chapter that matches any of three rules wins; if none matches, nothing is installed.
 */
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterNextChapterInstaller : MonoBehaviour
    {
        public void Install()
        {
            var backend = Singleton<BackendManager>.Instance;

            if (null == backend || !backend.IsInitialized)
            {
                return;
            }
            
            var storiesChapters = backend != null ? backend.Data.Chapters.GetChaptersOfType(ConstantsChapters.Group.story) : null;

            if (storiesChapters == null)
            {
                return;
            }

            IBackendChapter previousChapter = null;
            
            foreach (var chapter in storiesChapters)
            {
                // The rules are: the very first chapter if it is not passed; an unpassed
                // difficulty-1 chapter that directly follows a passed one; or any chapter that
                // follows an unpassed chapter whose difficulty level is above 1. For example, if
                // the previous chapter is unpassed at level 2, the current chapter is picked
                // whatever its own state.
                var isFirstChapterNotPassed = previousChapter == null && !chapter.IsChapterPassed;
                var isNewDifficultyLevelChapter = previousChapter != null && previousChapter.IsChapterPassed && !chapter.IsChapterPassed && chapter.StaticInfo.DifficultyLevel == 1;
                var isNextLevelChapter = previousChapter != null && !previousChapter.IsChapterPassed && previousChapter.StaticInfo.DifficultyLevel > 1;
                
                if (isFirstChapterNotPassed || isNewDifficultyLevelChapter || isNextLevelChapter)
                {
                    this.InstallInChildren(chapter);
                    this.InstallInChildren(chapter.StaticInfo);

                    break;
                }
                
                previousChapter = chapter;
            }
        }
    }
}
