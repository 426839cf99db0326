/*
 * On each refresh, invokes onAvailable or onUnavailable depending on IsAvailable.
 * GetPropertyAvalability returns false here, so subclasses override it to decide.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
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

        protected virtual bool GetPropertyAvalability()
        {
            return false;
        }

        public override void Refresh()
        {
            // The base refresh runs first, which clears the dirty flag.
            base.Refresh();

            (this.IsAvailable ? this.onAvailable : this.onUnavailable).Invoke();
        }
    }
}
