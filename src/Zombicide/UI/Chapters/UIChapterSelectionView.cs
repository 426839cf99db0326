/*
 * Raises one of two events assigned in the inspector, depending on whether the chapter is
 * selected, so the look of each state is set up in the scene rather than in code.
 */
using Selrolor.Zombicide.Backend.Chapters;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterSelectionView : UIView<IBackendChapter>
    {
        [SerializeField]
        private UnityEvent _onSelected;
        
        [SerializeField]
        private UnityEvent _onNotSelected;

        public void SetSelected(bool selected)
        {
            if (selected)
            {
                _onSelected.Invoke();
            }
            else
            {
                _onNotSelected.Invoke();
            }
        }
    }
}
