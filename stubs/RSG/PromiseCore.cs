// Replacement for the RSG promise library (namespace RSG): the settling state shared by Promise and Promise<T>.
using System;
using System.Collections.Generic;

namespace RSG
{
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

        // no exception guard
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

        // a throw from a handler rejects result
        internal void Subscribe(IPromiseSink result, Action<T> onResolved, Action<Exception> onRejected)
        {
            this.Subscribe(
                v => PromiseHelpers.Guard(result, () => onResolved(v)),
                ex => PromiseHelpers.Guard(result, () => onRejected(ex)));
        }
    }
}
