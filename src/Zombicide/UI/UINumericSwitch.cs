/*
 * Views that fire the events of numeric range variants that match the current value. Every
 * matching variant fires, in array order.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
    [Serializable]
    public class UINumericSwitchVarian
    {
        /// <summary>
        /// Both range bounds are inclusive.
        /// </summary>
        public UINumericSwitchRange value;

        /// <summary>
        /// <para if="condition == equal">value is in range -> state >= range min && state <= range max</para>
        /// <para if="condition != equal">value is not in range -> state < range min || state > range max</para>
        /// </summary>
        public UISwitchCondition condition;

        public UnityEvent onExecuted;
    }

    public abstract class UINumericSwitch<T> : UIView<T>
    {
        [SerializeField]
        private UINumericSwitchVarian[] variants;





        public float Value
        {
            get
            {
                return this.GetValue();
            }
        }

        protected abstract float GetValue();

        private UINumericSwitchVarian[] GetVariants()
        {
            return this.variants;
        }

        public override void Refresh()
        {
            base.Refresh();

            float state = this.GetValue();

            // try
            UINumericSwitchVarian[] variants = this.GetVariants();
            foreach (UINumericSwitchVarian variant in variants)
            {
                // Compares the in-range test with whether the condition is Equal. With min 1 and
                // max 5, state 5 fires Equal variants and state 6 fires the others.
                bool isExecute = ((variant.value.min <= state && state <= variant.value.max) == (variant.condition == UISwitchCondition.Equal));
                if (isExecute)
                {
                    variant.onExecuted.Invoke();
                }
            }
        }
    }
}
