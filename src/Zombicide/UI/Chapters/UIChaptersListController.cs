/*
 * Binds a fixed list of chapter selection views to the installed chapters one to one, by position,
 * then works out each view's locked state from the view before it. Selecting an element opens the
 * mission list window and installs the selected element's data there. The number of chapters must
 * equal the number of views, or nothing is bound.
 */
using System.Collections.Generic;
using System.Linq;
using Selrolor.Zombicide.Backend.Chapters;
using Selrolor.Zombicide.UI.DataSets;
using Selrolor.Zombicide.UI.Lists;
using UnityEngine;

namespace Selrolor.Zombicide.UI.Chapters
{
    public sealed class UIChaptersListController : UIDataSetController<IBackendChapter>
    {
        [SerializeField]
        private List<UIChapterSelectionView> _elements = new List<UIChapterSelectionView>();

        protected override void OnInstall(IEnumerable<IBackendChapter> backendChapters)
        {
            base.OnInstall(backendChapters);

            if (null == backendChapters)
            {
                return;
            }

            // Count() walks the enumerable once here and the foreach walks it again, so the source
            // must yield the same items on both passes.
            if (backendChapters.Count() != _elements.Count)
            {
                Debug.LogError("[Chapters] Mismatching number of chapters");
                return;
            }

            var no = 0;

            foreach (var backendChapter in backendChapters)
            {          
                _elements[no].InstallInChildren(backendChapter.StaticInfo);
                // Installs null before the chapter, so the children are cleared of any earlier
                // chapter before the new one arrives.
                _elements[no].InstallInChildren<IBackendChapter>(null);
                _elements[no].InstallInChildren(backendChapter);
                no++;
            }
            
            // Runs after the loop because the lock rule reads each previous view's chapter data,
            // which the loop has just installed.
            InstallChapterDataInElements();
        }
        
        public override void OnElementInstantiate(IUIDataSetElementView view)
        {
        }

        public override void OnElementAction(IUIDataSetElementAction action)
        {
            base.OnElementAction(action);

            // Only list-item select actions open the mission list; any other action stops after
            // the base handling.
            var selectAction = action as UIListItemSelectAction;

            if (null == selectAction)
            {
                return;
            }

            OpenMissionListOnRelatedChapter(selectAction.Data);
        }

        private void OpenMissionListOnRelatedChapter(IUIDataSetElementView chapterButtonView)
        {
            var missionWindow = UIWindowsManager.Instance != null ? UIWindowsManager.Instance.GetWindow(UIWindowID.mission_list) : null;

            if (missionWindow != null)
            {
                missionWindow.Open();
            }

            // Passes the element's data both as a chapter and as static info. A cast that does not
            // match yields null for that install.
            missionWindow.InstallInChildren(chapterButtonView.Data as IBackendChapter);
            missionWindow.InstallInChildren(chapterButtonView.Data as IBackendChapterStaticInfo);
        }
        
        private void InstallChapterDataInElements()
        {
            for (var i = 0; i < _elements.Count; i++)
            {
                var chapterData = new UIChapterData();
                var prevChapter = i > 0 ? (_elements[i - 1]) : null;
                // A view is locked when the view before it holds an unpassed difficulty-1 chapter.
                // For example, if chapter 2 is level 1 and not passed, view 3 is locked; the first
                // view is never locked.
                chapterData.IsLocked = prevChapter != null && prevChapter.Data.StaticInfo.DifficultyLevel == 1 && !prevChapter.Data.IsChapterPassed;

                _elements[i].InstallInChildren(chapterData);
            }
        }
    }
}
