/*
 * Reactive container that fires onExecuted through Execute. Execute only fires while the component
 * is active and enabled, unless a subclass allows inactive execution. A tracked property change
 * calls Execute.
 */
using UnityEngine;
using UnityEngine.Events;
using System.ComponentModel;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIEvent<T> : UIReactiveContainer<T>
    {
        [SerializeField]
        private UnityEvent onExecuted;

        public UnityEvent OnExecuted { get { return this.onExecuted; } }

        public void Execute()
        {
            if (this.isActiveAndEnabled || this.IsExecutableInInactiveState())
            {
                this.onExecuted.Invoke();
            }
        }

        protected virtual bool IsExecutableInInactiveState()
        {
            return false;
        }

        /// <summary>
        /// Reports no property as trackable at this level.
        /// </summary>
        protected override bool IsTrackablePropertyChanged(object sender, string propertyName)
        {
            return false;
        }

        protected override void OnTrackablePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.Execute();
        }
    }
}
