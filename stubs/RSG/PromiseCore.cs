// Replacement for the RSG promise library (namespace RSG), written for this project so that
// its sources build and run on plain .NET. The settling state shared by Promise and Promise<T>.
using System;
using System.Collections.Generic;

namespace RSG
{
    /// <summary>State, value and handlers of a promise: settling runs the handlers in the order they were attached.</summary>
    internal sealed class PromiseCore<T>
    {
        private List<Action<T>> resolveHandlers;
        private List<Action<Exception>> rejectHandlers;
        private T resolveValue;
        private Exception rejectionException;

        internal PromiseState State { get; private set; }

        internal void Resolve(T value)
        {
            if (this.State != PromiseState.Pending)
            {
                throw PromiseHelpers.StateError("resolve", this.State);
            }

            this.resolveValue = value;
            this.State = PromiseState.Resolved;
            List<Action<T>> handlers = this.resolveHandlers;
            this.ClearHandlers();
            if (handlers != null)
            {
                foreach (Action<T> handler in handlers)
                {
                    handler(value);
                }
            }
        }

        internal void Reject(Exception ex)
        {
            if (this.State != PromiseState.Pending)
            {
                throw PromiseHelpers.StateError("reject", this.State);
            }

            this.rejectionException = ex ?? new ArgumentNullException("ex", "A promise was rejected without an exception");
            this.State = PromiseState.Rejected;
            List<Action<Exception>> handlers = this.rejectHandlers;
            this.ClearHandlers();
            if (handlers != null)
            {
                foreach (Action<Exception> handler in handlers)
                {
                    handler(this.rejectionException);
                }
            }
        }

        private void ClearHandlers()
        {
            this.resolveHandlers = null;
            this.rejectHandlers = null;
        }

        /// <summary>Raw subscription: runs at once when settled, else when it settles. No exception guard.</summary>
        internal void Subscribe(Action<T> onResolved, Action<Exception> onRejected)
        {
            switch (this.State)
            {
                case PromiseState.Resolved:
                    onResolved?.Invoke(this.resolveValue);
                    break;
                case PromiseState.Rejected:
                    onRejected?.Invoke(this.rejectionException);
                    break;
                default:
                    if (onResolved != null)
                    {
                        (this.resolveHandlers ?? (this.resolveHandlers = new List<Action<T>>())).Add(onResolved);
                    }

                    if (onRejected != null)
                    {
                        (this.rejectHandlers ?? (this.rejectHandlers = new List<Action<Exception>>())).Add(onRejected);
                    }

                    break;
            }
        }

        /// <summary>Subscription on behalf of <paramref name="result"/>: a throw from a handler rejects it.</summary>
        internal void Subscribe(IPromiseSink result, Action<T> onResolved, Action<Exception> onRejected)
        {
            this.Subscribe(
                v => PromiseHelpers.Guard(result, () => onResolved(v)),
                ex => PromiseHelpers.Guard(result, () => onRejected(ex)));
        }
    }
}
