// Replacement for the RSG promise library (namespace RSG). Synchronous, like the original: handlers attached to a settled
// promise run at once, and settling runs the handlers in the order they were attached.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSG
{
    public class Promise : IPromise, IPromiseSink
    {
        #region Fields

        private readonly PromiseCore<object> core = new PromiseCore<object>();

        #endregion

        #region Construction

        public Promise()
        {
            this.Id = PromiseHelpers.NextId();
        }

        // a throw from the resolver rejects the promise
        public Promise(Action<Action, Action<Exception>> resolver) : this()
        {
            PromiseHelpers.Guard(this, () => resolver(this.Resolve, this.Reject));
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

        #region Unhandled exceptions

        // a rejection reaching the end of a Done chain, or a throw inside a Done handler
        public static event EventHandler<ExceptionEventArgs> UnhandledException;

        internal static void PropagateUnhandledException(object sender, Exception ex)
        {
            EventHandler<ExceptionEventArgs> handler = UnhandledException;
            if (handler != null)
            {
                handler(sender, new ExceptionEventArgs(ex));
            }
        }

        #endregion

        #region Settling

        public void Resolve()
        {
            this.core.Resolve(null);
        }

        public void Reject(Exception ex)
        {
            this.core.Reject(ex);
        }

        // no exception guard
        internal void Subscribe(Action onResolved, Action<Exception> onRejected)
        {
            this.core.Subscribe(v => onResolved(), onRejected);
        }

        // a throw from a handler rejects result
        private void Subscribe(IPromiseSink result, Action onResolved, Action<Exception> onRejected)
        {
            this.core.Subscribe(result, v => onResolved(), onRejected);
        }

        #endregion

        #region Chaining

        public void Done(Action onResolved, Action<Exception> onRejected)
        {
            this.Then(onResolved, onRejected).Catch(ex => PropagateUnhandledException(this, ex));
        }

        public void Done()
        {
            this.Catch(ex => PropagateUnhandledException(this, ex));
        }

        // the promise returned resolves once the handler has run
        public IPromise Catch(Action<Exception> onRejected)
        {
            Promise result = new Promise();
            this.Subscribe(
                result,
                result.Resolve,
                ex =>
                {
                    onRejected?.Invoke(ex);
                    result.Resolve();
                });
            return result;
        }

        public IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved)
        {
            return this.Then(onResolved, null);
        }

        public IPromise Then(Func<IPromise> onResolved)
        {
            return this.Then(onResolved, (Action<Exception>)null);
        }

        public IPromise Then(Action onResolved)
        {
            return this.Then(onResolved, (Action<Exception>)null);
        }

        // follows the promise of the handler that runs; a rejection passes on when there is no onRejected
        public IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected)
        {
            Promise<ConvertedT> result = new Promise<ConvertedT>();
            this.Subscribe(
                result,
                () =>
                {
                    if (onResolved == null)
                    {
                        result.Reject(new ArgumentNullException("onResolved"));
                        return;
                    }

                    PromiseHelpers.Forward(onResolved(), result);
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
        public IPromise Then(Func<IPromise> onResolved, Action<Exception> onRejected)
        {
            Promise result = new Promise();
            this.Subscribe(
                result,
                () =>
                {
                    if (onResolved == null)
                    {
                        result.Resolve();
                        return;
                    }

                    PromiseHelpers.Forward(onResolved(), result);
                },
                ex =>
                {
                    onRejected?.Invoke(ex);
                    result.Reject(ex);
                });
            return result;
        }

        // a rejection handled by onRejected resolves the promise returned too
        public IPromise Then(Action onResolved, Action<Exception> onRejected)
        {
            Promise result = new Promise();
            this.Subscribe(
                result,
                () =>
                {
                    onResolved?.Invoke();
                    result.Resolve();
                },
                ex =>
                {
                    if (onRejected == null)
                    {
                        result.Reject(ex);
                        return;
                    }

                    onRejected(ex);
                    result.Resolve();
                });
            return result;
        }

        public IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(Func<IEnumerable<IPromise<ConvertedT>>> chain)
        {
            return this.Then(() => Promise<ConvertedT>.All(chain()));
        }

        #endregion

        #region Static helpers

        public static IPromise Resolved()
        {
            Promise promise = new Promise();
            promise.Resolve();
            return promise;
        }

        public static IPromise Rejected(Exception ex)
        {
            Promise promise = new Promise();
            promise.Reject(ex);
            return promise;
        }

        public static IPromise All(IEnumerable<IPromise> promises)
        {
            IPromise[] parts = promises.ToArray();
            if (parts.Length == 0)
            {
                return Resolved();
            }

            Promise result = new Promise();
            int remaining = parts.Length;
            if (parts.Any(p => p == null))
            {
                throw new ArgumentException("A promise of the list is null", "promises");
            }

            // Each part is cast to this Promise class before it is subscribed to, so a part of any
            // other IPromise implementation throws InvalidCastException here, while RSG subscribes
            // to each part through the IPromise interface.
            for (int i = 0; i < parts.Length; i++)
            {
                int index = i;
                Action onResolved = () =>
                {
                    remaining--;
                    if (result.CurState == PromiseState.Pending && remaining <= 0)
                    {
                        result.Resolve();
                    }
                };
                Action<Exception> onRejected = ex =>
                {
                    if (result.CurState == PromiseState.Pending)
                    {
                        result.Reject(ex);
                    }
                };

                ((Promise)parts[index]).Subscribe(onResolved, onRejected);
            }

            return result;
        }

        public static IPromise Sequence(params Func<IPromise>[] fns)
        {
            return Sequence((IEnumerable<Func<IPromise>>)fns);
        }

        public static IPromise Sequence(IEnumerable<Func<IPromise>> fns)
        {
            Func<IPromise>[] steps = fns.ToArray();
            Promise result = new Promise();
            RunStep(steps, 0, result);
            return result;
        }

        private static void RunStep(Func<IPromise>[] steps, int index, Promise result)
        {
            if (index >= steps.Length)
            {
                result.Resolve();
                return;
            }

            IPromise step;
            try
            {
                step = steps[index]();
            }
            catch (Exception ex)
            {
                result.Reject(ex);
                return;
            }

            // As in All, the promise a step returns is cast to this Promise class before the next
            // step is chained to it, whereas RSG chains the next step through the IPromise
            // interface.
            if (step == null)
            {
                result.Reject(PromiseHelpers.NullPromise());
                return;
            }

            ((Promise)step).Subscribe(() => RunStep(steps, index + 1, result), result.Reject);
        }

        #endregion
    }
}
