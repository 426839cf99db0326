/*
 * Builds the list of chapters to show from the backend's story chapters and installs it into the
 * children. For each run of chapters that share a chapter number, it keeps the entry that reflects
 * the player's progress through that run, plus the last story chapter. Dispose installs a null
 * list to clear the children.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Backend.Missions;
using Selrolor.Zombicide.Constants;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChaptersListInstaller : UIInstallerByBackend
    {
        public override void Dispose()
        {
            this.InstallInChildren<IList<IBackendChapter>>(null);
        }
        
        public override void Refresh()
        {
            var backend = Singleton<BackendManager>.Instance;
            
            // Without a backend, only a warning is logged and the children keep whatever list they
            // had.
            if (null == backend)
            {
                Debug.LogWarning(Warning.GetMissingReferenceMsg(), this);
                return;
            }

            var chapters = new List<IBackendChapter>();
            var storiesChapters = backend.Data.Chapters.GetChaptersOfType(ConstantsChapters.Group.story).ToList();

            for (var i = 0; i < storiesChapters.Count; i++)
            {
                var nextChapter = i + 1 < storiesChapters.Count ? (storiesChapters[i + 1]) : null;
                var prevChapter = i > 0 ? (storiesChapters[i - 1]) : null;
                
                // The last story chapter is always kept, whatever its state.
                if (nextChapter == null)
                {
                    chapters.Add(storiesChapters[i]);
                    continue;
                }

                var isPassed = storiesChapters[i].IsChapterPassed; 

                // The first chapter is kept when it is not passed.
                if (prevChapter == null && !isPassed)
                {
                    chapters.Add(storiesChapters[i]);
                    continue;
                }
                
                // Chapters with an equal Number are treated as the same level at different
                // difficulties.
                var isPrevChapterOnSameLevel = prevChapter != null && prevChapter.StaticInfo.Number == storiesChapters[i].StaticInfo.Number;
                var isNextChapterOnSameLevel = nextChapter.StaticInfo.Number == storiesChapters[i].StaticInfo.Number;

                // A passed chapter is kept only when it is the last one of its number. For
                // example, with numbers [1,1,2] and the first two passed, the second is kept.
                if (isPassed && !isNextChapterOnSameLevel)
                {
                    chapters.Add(storiesChapters[i]);
                    continue;
                }

                // An unpassed chapter is kept when it directly follows a passed chapter with the
                // same number, which makes it the next difficulty to play.
                if (!isPassed && isPrevChapterOnSameLevel && prevChapter.IsChapterPassed)
                {
                    chapters.Add(storiesChapters[i]);
                    continue;
                }

                // An unpassed chapter that begins a new number is kept. For example, numbers
                // [1,2,2,3] with all unpassed keep chapters 0, 1 and 3 and skip chapter 2. A
                // chapter that matches no rule is dropped.
                if (!isPassed && !isPrevChapterOnSameLevel)
                {
                    chapters.Add(storiesChapters[i]);
                    continue;
                }
            }

            this.InstallInChildren<IList<IBackendChapter>>(chapters);
        }
    }
}
