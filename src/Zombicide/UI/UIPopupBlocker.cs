/*
 * In Awake, hands each of its controls a reference back to this blocker, and relays OnClicked to
 * the inspector event.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
    // Laid under a popup: a click on its controls, outside the popup, typically closes it
    public class UIPopupBlocker : MonoBehaviour
    {
        [SerializeField]
        private PopupBlockerControl[] controls;

        [SerializeField]
        private UnityEvent onClicked;

        public void OnClicked()
        {
            this.onClicked.Invoke();
        }

        private void Awake()
        {
            // With no controls assigned in the inspector, every PopupBlockerControl below,
            // inactive ones included, is collected instead.
            if (this.controls == null || this.controls.Length == 0)
            {
                this.controls = this.GetComponentsInChildren<PopupBlockerControl>(true);
            }

            foreach (PopupBlockerControl control in this.controls)
            {
                if (control != null)
                {
                    control.setParentCtrl(this);
                }
            }
        }
    }
}
