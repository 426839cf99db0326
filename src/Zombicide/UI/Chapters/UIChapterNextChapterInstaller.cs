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

            IBackendChapter lastPassed = null;
            
            foreach (var chapter in storiesChapters)
            {
                var isAnyChapterPassed = lastPassed == null && !chapter.IsChapterPassed;
                var isNewDifficultyLevelChapter = lastPassed != null && lastPassed.IsChapterPassed && !chapter.IsChapterPassed && chapter.StaticInfo.DifficultyLevel == 1;
                var isNextLevelChapter = lastPassed != null && !lastPassed.IsChapterPassed && lastPassed.StaticInfo.DifficultyLevel > 1;
                
                if (isAnyChapterPassed || isNewDifficultyLevelChapter || isNextLevelChapter)
                {
                    this.InstallInChildren(chapter);
                    this.InstallInChildren(chapter.StaticInfo);

                    break;
                }
                
                lastPassed = chapter;
            }
        }
    }
}
