/*
 * Shows or hides the whole icon according to active. When both child objects are assigned, exactly
 * one of the passed and not-passed states is visible.
 */
using UnityEngine;

namespace Selrolor.Zombicide.UI.Chapters
{
    public class UIChapterDifficultyIcon : MonoBehaviour
    {
        [SerializeField]
        private GameObject passedState;
        
        [SerializeField]
        private GameObject notPassedState;

        public void SetIcon(bool active, bool passed)
        {
            gameObject.SetActive(active);
            
            if (passedState != null)
            {
                passedState.SetActive(passed);
            }

            if (notPassedState != null)
            {
                notPassedState.SetActive(!passed);
            }
        }
    }
}
