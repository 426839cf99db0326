/*
 * View that reads a value of type Q and fires the event of each configured variant whose condition
 * matches it. A variant with condition Equal fires when the value equals its stored value; any
 * other condition fires when the two differ. The last applied value is remembered, so a change
 * notification refreshes only when the value actually changed or inactive refreshes are allowed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
    [Serializable]
    public class UISwitchVarian<Q>
    {
        public Q value;
        public UISwitchCondition condition;
        public UnityEvent onExecuted;
    }
    
    public abstract class UISwitch<T, Q> : UIView<T>
    {
        private bool isInitialized;
        private Q lastState;

        protected abstract Q GetValue();

        protected abstract UISwitchVarian<Q>[] GetVariants();

        public Q Value { get { return this.GetValue(); } }

        protected virtual bool IsRefreshableWhenStateIsNotChanged()
        {
            return false;
        }

        protected override void RefreshOnlyWhenEnabledAndStarted()
        {
            if (this.IsRefreshableInInactiveState() || this.IsStateChanged(this.GetValue()))
            {
                base.RefreshOnlyWhenEnabledAndStarted();
            }
        }

        public override void Refresh()
        {
            base.Refresh();

            Q state = this.GetValue();
            this.SetState(state);

            var variants = this.GetVariants();

            for (int i = 0; i < variants.Length; i++)
            {
                var item = variants[i];

                bool valuesAreEqual = EqualityComparer<Q>.Default.Equals(state, item.value);

                if (valuesAreEqual == (item.condition == UISwitchCondition.Equal))
                {
                    item.onExecuted.Invoke();
                }
            }
        }


        private bool IsStateChanged(Q state)
        {
            // Before the first Refresh every value counts as a change, so the first notification
            // always reaches the base check.
            return !this.isInitialized || !EqualityComparer<Q>.Default.Equals(state, this.lastState);
        }

        private void SetState(Q state)
        {
            this.isInitialized = true;
            this.lastState = state;
        }
    }
}
