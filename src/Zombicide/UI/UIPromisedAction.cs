/*
 * Runs a UI action that starts an asynchronous promise and reports progress through
 * inspector-assigned Unity events. Execution refuses to start while a run is pending unless
 * overlap is allowed, fires the allowed or not-allowed event, takes the promise from the subclass
 * and counts it until Done calls back OnResolved or OnRejected. Those callbacks decrement the
 * count and fire their event, unless the component is destroyed, or is inactive with inactive
 * callbacks disabled. The generic subclass adds a data slot that Install sets and Dispose resets
 * to the default value.
 */
using RSG;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.Zombicide.UI
{
    public abstract class UIPromisedAction : UIAction
    {
        [SerializeField]
        private UnityEvent onExecutionAllowed;
        [SerializeField]
        protected UnityEvent onExecutionNotAllowed;
        [SerializeField]
        private UnityEvent onResolved;
        [SerializeField]
        private UnityEvent onRejected;

        /// <summary>
        /// Number of promises started and not yet settled; IsExecuted and the overlap check in
        /// Execution both read it.
        /// </summary>
        private int executedPromiseCount = 0;

        public UnityEvent OnExecutionAllowedEvent { get { return onExecutionAllowed; } }
        public UnityEvent OnExecutionNotAllowedEvent { get { return onExecutionNotAllowed; } }
        public UnityEvent OnResolvedEvent { get { return onResolved; } }
        public UnityEvent OnRejectedEvent { get { return onRejected; } }

        public bool IsExecuted { get { return executedPromiseCount != 0; } }

        protected override void Execution()
        {
            // By default a second run is refused while one is pending; returning true from
            // IsSimultaneousExecutionAllowed lets runs overlap, each counted separately.
            bool isExecutionAllowed = !this.IsExecuted || this.IsSimultaneousExecutionAllowed();

            if (!isExecutionAllowed)
            {
                this.onExecutionNotAllowed.Invoke();
                Debug.LogWarning("[UI][Action] Promised action already executed, simultaneous execution is not allowed");
                return;
            }

            this.onExecutionAllowed.Invoke();

            IPromise promise = this.GetPromise();

            if (promise != null)
            {
                this.OnExecution(promise);
                // Incremented before Done attaches the callbacks, so each decrement in OnResolved
                // or OnRejected always follows its increment.
                this.executedPromiseCount++;

                promise.Done(this.OnResolved, this.OnRejected);
            }
            else
            {
                Debug.LogError("[UI][Action] Promise is not defined", this);
            }
        }


        protected virtual bool IsResolvableRejectableInInactiveState()
        {
            return true;
        }

        protected virtual bool IsSimultaneousExecutionAllowed()
        {
            return false;
        }

        protected virtual void OnExecution(IPromise promise)
        {
        }

        protected virtual void OnResolved()
        {
            if (this.IsExecuted)
            {
                this.executedPromiseCount--;
            }

            // Unity's overloaded equality makes this false once the component is destroyed; the
            // count above is still decremented.
            if (this != null)
            {
                if (this.gameObject.activeInHierarchy || IsResolvableRejectableInInactiveState())
                {
                    this.onResolved.Invoke();
                }
            }
            else
            {
                Debug.LogWarning("[UI][Action] Promised action was destroyed OnResolved event will not be executed");
            }
        }

        protected virtual void OnRejected(Exception e)
        {
            if (this.IsExecuted)
            {
                this.executedPromiseCount--;
            }

            Debug.LogError(string.Format("[UI][Action] Promised action was rejected with Error = {0}", e), this);

            if (this != null)
            {
                if (this.gameObject.activeInHierarchy || IsResolvableRejectableInInactiveState())
                {
                    this.onRejected.Invoke();
                }
            }
            else
            {
                Debug.LogWarning("[UI][Action] Promised action was destroyed OnRejected event will not be executed");
            }
        }

        protected abstract IPromise GetPromise();
    }


    public abstract class UIPromisedAction<T> : UIPromisedAction, IDisposable, IUIContainer<T>
    {
        protected T data;

        /// <summary>
        /// Assignments through the property go through Install, so subclasses overriding Install
        /// also see them.
        /// </summary>
        public T Data { get { return this.data; } set { Install(value); } }

        public virtual void Dispose()
        {
            Install(default(T));
        }

        public virtual void Install(T value)
        {
            this.data = value;
        }
    }
}
