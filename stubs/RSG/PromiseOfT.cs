// Replacement for the RSG promise library (namespace RSG). Synchronous, like the original: handlers attached to a settled
// promise run at once, and settling runs the handlers in the order they were attached.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSG
{
    public class Promise<PromisedT> : IPromise<PromisedT>, IPendingPromise<PromisedT>, IPromiseSink
    {
        #region Fields

        private readonly PromiseCore<PromisedT> core = new PromiseCore<PromisedT>();

        #endregion

        #region Construction

        public Promise()
        {
            this.Id = PromiseHelpers.NextId();
        }

        #endregion

        #region Properties

        public int Id { get; private set; }

        public PromiseState CurState
        {
            get { return this.core.State; }
        }

        bool IPromiseSink.IsPending
        {
            get { return this.CurState == PromiseState.Pending; }
        }

        #endregion

        #region Settling

        public void Resolve(PromisedT value)
        {
            this.core.Resolve(value);
        }

        public void Reject(Exception ex)
        {
            this.core.Reject(ex);
        }

        // no exception guard
        internal void Subscribe(Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            this.core.Subscribe(onResolved, onRejected);
        }

        // a throw from a handler rejects result
        private void Subscribe(IPromiseSink result, Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            this.core.Subscribe(result, onResolved, onRejected);
        }

        #endregion

        #region Chaining

        public void Done(Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            this.Then(onResolved, onRejected).Catch(ex => Promise.PropagateUnhandledException(this, ex));
        }

        public void Done(Action<PromisedT> onResolved)
        {
            this.Then(onResolved).Catch(ex => Promise.PropagateUnhandledException(this, ex));
        }

        public void Done()
        {
            this.Catch(ex => Promise.PropagateUnhandledException(this, ex));
        }

        // the promise returned then resolves with the default value (else with the value)
        public IPromise<PromisedT> Catch(Action<Exception> onRejected)
        {
            Promise<PromisedT> result = new Promise<PromisedT>();
            this.Subscribe(
                result,
                result.Resolve,
                ex =>
                {
                    onRejected?.Invoke(ex);
                    result.Resolve(default(PromisedT));
                });
            return result;
        }

        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved)
        {
            return this.Then(onResolved, null);
        }

        public IPromise Then(Func<PromisedT, IPromise> onResolved)
        {
            return this.Then(onResolved, (Action<Exception>)null);
        }

        public IPromise<PromisedT> Then(Action<PromisedT> onResolved)
        {
            return this.Then(onResolved, (Action<Exception>)null);
        }

        // follows the promise of the handler that runs; a rejection passes on when there is no onRejected
        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected)
        {
            Promise<ConvertedT> result = new Promise<ConvertedT>();
            this.Subscribe(
                result,
                v =>
                {
                    // A null onResolved rejects the result here with an ArgumentNullException. RSG
                    // calls the null delegate inside its guarded handler, so there the result is
                    // rejected with a NullReferenceException instead.
                    if (onResolved == null)
                    {
                        result.Reject(new ArgumentNullException("onResolved"));
                        return;
                    }

                    PromiseHelpers.Forward(onResolved(v), result);
                },
                ex =>
                {
                    if (onRejected == null)
                    {
                        result.Reject(ex);
                        return;
                    }

                    PromiseHelpers.Forward(onRejected(ex), result);
                });
            return result;
        }

        // on rejection onRejected runs and the rejection passes on
        public IPromise Then(Func<PromisedT, IPromise> onResolved, Action<Exception> onRejected)
        {
            Promise result = new Promise();
            this.Subscribe(
                result,
                v =>
                {
                    if (onResolved == null)
                    {
                        result.Resolve();
                        return;
                    }

                    PromiseHelpers.Forward(onResolved(v), result);
                },
                ex =>
                {
                    onRejected?.Invoke(ex);
                    result.Reject(ex);
                });
            return result;
        }

        // resolves with the same value after onResolved; a rejection handled by onRejected resolves it with the default value
        public IPromise<PromisedT> Then(Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            Promise<PromisedT> result = new Promise<PromisedT>();
            this.Subscribe(
                result,
                v =>
                {
                    onResolved?.Invoke(v);
                    result.Resolve(v);
                },
                ex =>
                {
                    if (onRejected == null)
                    {
                        result.Reject(ex);
                        return;
                    }

                    onRejected(ex);
                    result.Resolve(default(PromisedT));
                });
            return result;
        }

        // a throw from transform rejects
        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform)
        {
            Promise<ConvertedT> result = new Promise<ConvertedT>();
            this.Subscribe(
                result,
                v => result.Resolve(transform(v)),
                result.Reject);
            return result;
        }

        #endregion

        #region Static helpers

        public static IPromise<PromisedT> Resolved(PromisedT value)
        {
            Promise<PromisedT> promise = new Promise<PromisedT>();
            promise.Resolve(value);
            return promise;
        }

        public static IPromise<PromisedT> Rejected(Exception ex)
        {
            Promise<PromisedT> promise = new Promise<PromisedT>();
            promise.Reject(ex);
            return promise;
        }

        public static IPromise<IEnumerable<PromisedT>> All(IEnumerable<IPromise<PromisedT>> promises)
        {
            IPromise<PromisedT>[] parts = promises.ToArray();
            if (parts.Length == 0)
            {
                return Promise<IEnumerable<PromisedT>>.Resolved(new PromisedT[0]);
            }

            if (parts.Any(p => p == null))
            {
                throw new ArgumentException("A promise of the list is null", "promises");
            }

            Promise<IEnumerable<PromisedT>> result = new Promise<IEnumerable<PromisedT>>();
            PromisedT[] values = new PromisedT[parts.Length];
            int remaining = parts.Length;
            // Each part is cast to this class and then subscribed. A part from another IPromise
            // implementation therefore makes All throw InvalidCastException, whereas RSG attaches
            // to each part through the interface.
            for (int i = 0; i < parts.Length; i++)
            {
                int index = i;
                Action<PromisedT> onResolved = v =>
                {
                    values[index] = v;
                    remaining--;
                    if (result.CurState == PromiseState.Pending && remaining <= 0)
                    {
                        result.Resolve(values);
                    }
                };
                Action<Exception> onRejected = ex =>
                {
                    if (result.CurState == PromiseState.Pending)
                    {
                        result.Reject(ex);
                    }
                };

                ((Promise<PromisedT>)parts[index]).Subscribe(onResolved, onRejected);
            }

            return result;
        }

        #endregion
    }
}
