/*
 * Holds two inspector-wired UnityEvents; No and Yes raise them, and the properties let other code
 * add listeners.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
    public class UIYesNoPopup : MonoBehaviour
    {
        [SerializeField]
        UnityEvent onNo, onYes;

        public UnityEvent OnNo { get { return onNo; } }
        public UnityEvent OnYes { get { return onYes; } }




        public void No()
        {
            onNo.Invoke();
        }

        public void Yes()
        {
            onYes.Invoke();
        }
    }
}
