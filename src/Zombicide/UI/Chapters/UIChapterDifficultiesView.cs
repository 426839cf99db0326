/*
 * Shows one icon for each chapter in the installed chapter's group, in the order the backend
 * returns them, and marks each icon as passed or not. Icons beyond the group's size are hidden.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.Localization;
using Selrolor.Zombicide.Tools;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterDifficultiesView : UIView<IBackendChapter>
    {
        [SerializeField]
        private UIChapterDifficultyIcon[] _icons;
        
        private List<IBackendChapter> _difficultyChapters = new List<IBackendChapter>();
        
        public override void Refresh()
        {
            if (Data == null)
            {
                return;
            }

            var backend = Singleton<BackendManager>.Instance;
            
            if (null == backend)
            {
                return;
            }
            
            // The installed chapter is passed as the group key. The result is copied into an array
            // so it can be indexed by icon slot.
            var chapters = backend.Data.Chapters.GetChaptersOfGroup(Data).ToArray();

            for (var i = 0; i < _icons.Length; i++)
            {
                if (null == _icons[i])
                {
                    continue;
                }

                // With five icons and three chapters, icons 0 to 2 are shown, and icons 3 and 4
                // are hidden and set to not passed.
                var isActive = i < chapters.Length;
                var isPassed = isActive && chapters[i].IsChapterPassed;
                
                _icons[i].SetIcon(isActive, isPassed);
            }
        }
    }
}
