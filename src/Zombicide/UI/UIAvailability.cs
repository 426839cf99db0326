/*
 * View that turns a boolean availability check into one of two UnityEvents. Refresh records the
 * state and fires onAvailable or onUnavailable. The enabled-and-started refresh path only goes
 * ahead on the first check, when the state differs from the last recorded one, or when the
 * inactive-state hook allows it.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIAvailability<T> : UIView<T>, IUIAvailability
    {
        public bool IsAvailable
        {
            get
            {
                return this.GetAvailability();
            }
        }

        private bool isInitialized;
        private bool lastState;

        [SerializeField]
        private UnityEvent onAvailable;

        [SerializeField]
        private UnityEvent onUnavailable;

        protected abstract bool GetAvailability();

        protected virtual bool IsRefreshableWhenStateIsNotChanged()
        {
            return false;
        }

        protected override void RefreshOnlyWhenEnabledAndStarted()
        {
            // Before any Refresh, isInitialized is false, so the first call always goes through.
            bool refreshProcess = this.IsRefreshableInInactiveState() || this.IsStateChanged(this.GetAvailability());
            if (refreshProcess)
            {
                base.RefreshOnlyWhenEnabledAndStarted();
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            // availibilities
            bool state = this.GetAvailability();
            // Recording the state here is what later change checks compare against.
            this.SetState(state);

            // execute event
            (state ? this.onAvailable : this.onUnavailable).Invoke();
        }

        private bool IsStateChanged(bool state)
        {
            // NOTE: !first and changed
            return !this.isInitialized || this.lastState != state;
        }

        private void SetState(bool state)
        {
            this.isInitialized = true;
            this.lastState = state;
        }
    }
}
