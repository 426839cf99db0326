using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
    /// <summary>
    /// Availability of a property of the element's data: each refresh executes onAvailable or onUnavailable
    /// </summary>
    public class UIPropertyAvailability : UIPropertyChangedNotifiable, IUIAvailability
    {
        [SerializeField]
        private UnityEvent onAvailable;

        [SerializeField]
        private UnityEvent onUnavailable;

        public bool IsAvailable
        {
            get { return this.GetPropertyAvalability(); }
        }

        /// <summary>
        /// Whether the property is available (nothing is, unless a subclass says so)
        /// </summary>
        protected virtual bool GetPropertyAvalability()
        {
            return false;
        }

        public override void Refresh()
        {
            base.Refresh();

            (this.IsAvailable ? this.onAvailable : this.onUnavailable).Invoke();
        }
    }
}
