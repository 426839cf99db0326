/*
 * Forwards pointer clicks on this object to the UIPopupBlocker given to setParentCtrl.
 * setParentCtrl must be called before the first click, because OnPointerClick uses the stored
 * controller directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Selrolor.Zombicide.UI
{
    public class PopupBlockerControl : MonoBehaviour, IPointerClickHandler
    {
        private UIPopupBlocker _parentCtrl;

        public void setParentCtrl(UIPopupBlocker ctrl)
        {
            _parentCtrl = ctrl;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _parentCtrl.OnClicked();
        }
    }
}
