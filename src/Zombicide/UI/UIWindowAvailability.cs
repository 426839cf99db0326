/*
 * Decides whether its window may open by passing the serialized availability object to
 * UIStaticAvailability. It also exposes onUnavailable so callers can react when the window may not
 * open.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
    [RequireComponent(typeof(UIWindowComponent))]
    public class UIWindowAvailability : MonoBehaviour, IUIAvailability
    {
        [SerializeField] protected Object availability;
        [SerializeField] protected UnityEvent onUnavailable;

        public bool IsAvailable => GetAvailability();
        public UnityEvent OnUnavailable => onUnavailable;

        protected virtual bool GetAvailability()
        {
            return UIStaticAvailability.GetAvailability(availability);
        }

        public virtual void ExecuteUnavailableEvent()
        {
            onUnavailable.Invoke();
        }
    }
}
