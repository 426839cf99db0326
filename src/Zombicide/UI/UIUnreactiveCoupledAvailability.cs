using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Segregated availability object only for UI.
    /// Do NOT use it in logic!
    /// If UI and logic should have customized availability object
    /// then for UI, please, develop your own custom availability object
    /// and don't couple it with UIUnreactiveCoupledAvailability
    /// even if these objects must have the same behaviour!
    /// </summary>
    public sealed class UIUnreactiveCoupledAvailability : UIRefreshable, IUIAvailability
    {
        [SerializeField]
        private Object availability;
        [SerializeField]
        private UnityEvent onAvailable;
        [SerializeField]
        private UnityEvent onUnavailable;

        public bool IsAvailable { get { return GetAvailability(); } }

        private bool GetAvailability()
        {
            return UIStaticAvailability.GetAvailability(availability);
        }


        /// <summary>
        /// Availability is checked only on Refresh, since changes in the source are not tracked.
        /// Exactly one event fires per refresh, even if the result is unchanged.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            if (GetAvailability())
            {
                this.onAvailable.Invoke();
            }
            else
            {
                this.onUnavailable.Invoke();
            }
        }
    }
}
