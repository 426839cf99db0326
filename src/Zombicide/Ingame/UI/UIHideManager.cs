/*
 * Hides or shows every configured UIGroupHider in one call and skips null slots in the array. An
 * empty array makes both calls do nothing.
 */
using UnityEngine;

namespace Selrolor.Zombicide.Ingame.UI
{
    public class UIHideManager : MonoBehaviour
    {
        [SerializeField]
        private UIGroupHider[] _groupsToHide;

        public void Hide()
        {
            for (int i = 0; i < _groupsToHide.Length; i++)
            {
                if (_groupsToHide[i] != null)
                {
                    _groupsToHide[i].Hide();
                }
            }
        }

        public void Show()
        {
            for (int i = 0; i < _groupsToHide.Length; i++)
            {
                if (_groupsToHide[i] != null)
                {
                    _groupsToHide[i].Show();
                }
            }
        }
    }
}
