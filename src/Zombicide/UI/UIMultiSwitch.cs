/*
 * Views that compare a value against lists of values and fire the event of each matching variant.
 * Refresh records the value and checks every variant in array order, so several events can fire in
 * one refresh. The enabled-and-started path only refreshes on the first check, when the value
 * differs from the recorded one under EqualityComparer, or when the inactive-state hook allows it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

namespace Selrolor.Zombicide.UI
{
    [Serializable]
    public class UIMultiSwitchVarian<Q>
    {
        /// <summary>
        /// <para if="condition == equal">Values contain is equals. If values empty any case with true.</para>
        /// <para if="condition != equal">Values contain is not equal. If values empty any case with true.</para>
        /// </summary>
        public Q[] values;

        /// <summary>
        /// <para if="condition == equal">state equals any of the values</para>
        /// <para if="condition != equal">state equals none of the values</para>
        /// </summary>
        public UISwitchCondition condition;

        /// <summary>
        /// Invoked by Refresh whenever this variant matches.
        /// </summary>
        public UnityEvent onExecuted;
    }

    public abstract class UIMultiSwitch<T, Q> : UIView<T>
    {
        public Q Value
        {
            get
            {
                return this.GetValue();
            }
        }

        private bool isInitialized;
        private Q lastState;

        protected abstract Q GetValue();
        protected abstract UIMultiSwitchVarian<Q>[] GetVariants();

        protected virtual bool IsRefreshableWhenStateIsNotChanged()
        {
            return false;
        }

        protected override void RefreshOnlyWhenEnabledAndStarted()
        {
            bool refreshProcess = this.IsRefreshableInInactiveState() || this.IsStateChanged(this.GetValue());
            if (refreshProcess)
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
            foreach (UIMultiSwitchVarian<Q> variant in variants)
            {
                bool isExecute = false;
                // A variant with no values fires whatever its condition is.
                if (variant.values == null || variant.values.Length == 0)
                {
                    isExecute = true;
                }
                else if (variant.condition == UISwitchCondition.Equal)
                {
                    // in
                    isExecute = false;
                    // Equal fires on the first match: with values [1, 2], state 2 fires and state
                    // 3 does not.
                    for (int i = 0; i < variant.values.Length; i++)
                    {
                        if (!EqualityComparer<Q>.Default.Equals(state, variant.values[i])) continue;
                        isExecute = true;
                        break;
                    }
                }
                else
                {
                    // not in
                    isExecute = true;
                    // Any condition other than Equal means not-in: with values [1, 2], state 2
                    // suppresses the event and state 3 fires it.
                    for (int i = 0; i < variant.values.Length; i++)
                    {
                        if (!EqualityComparer<Q>.Default.Equals(state, variant.values[i])) continue;
                        isExecute = false;
                        break;
                    }
                }

                if (isExecute)
                {
                    variant.onExecuted.Invoke();
                }
            }
        }

        /// <summary>
        /// Before the first Refresh this is true whatever the value is.
        /// </summary>
        private bool IsStateChanged(Q state)
        {
            // NOTE: !first and changed
            return !this.isInitialized || !EqualityComparer<Q>.Default.Equals(state, this.lastState);
        }

        private void SetState(Q state)
        {
            this.isInitialized = true;
            this.lastState = state;
        }
    }
}
