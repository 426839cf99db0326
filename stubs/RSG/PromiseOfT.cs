// Replacement for the RSG promise library (namespace RSG), written for this project so that
// its sources build and run on plain .NET. Synchronous, like the original: handlers attached
// to a settled promise run at once, and settling runs the handlers in the order they were attached.
using System;
using System.Collections.Generic;
using System.Linq;

namespace RSG
{
    /// <summary>A promise of a value.</summary>
    public class Promise<PromisedT> : IPromise<PromisedT>, IPendingPromise<PromisedT>, IPromiseInfo, IPromiseSink
    {
        #region Fields

        private readonly PromiseCore<PromisedT> core = new PromiseCore<PromisedT>();

        #endregion

        #region Construction

        /// <summary>A pending promise, settled later through Resolve or Reject.</summary>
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

        void IPromiseSink.ReportProgressIfPending(float progress)
        {
            this.core.ReportProgressIfPending(progress);
        }

        internal void ReportProgressIfPending(float progress)
        {
            this.core.ReportProgressIfPending(progress);
        }

        /// <summary>Raw subscription: runs at once when settled, else when it settles. No exception guard.</summary>
        internal void Subscribe(Action<PromisedT> onResolved, Action<Exception> onRejected, Action<float> onProgress)
        {
            this.core.Subscribe(onResolved, onRejected, onProgress);
        }

        /// <summary>Subscription on behalf of <paramref name="result"/>: a throw from a handler rejects it; progress is passed on to it.</summary>
        private void Subscribe(IPromiseSink result, Action<PromisedT> onResolved, Action<Exception> onRejected, Action<float> onProgress)
        {
            this.core.Subscribe(result, onResolved, onRejected, onProgress);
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

        /// <summary>Handles a rejection: the promise returned then resolves with the default value (else with the value).</summary>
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
                },
                null);
            return result;
        }

        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved)
        {
            return this.Then(onResolved, null, null);
        }

        public IPromise Then(Func<PromisedT, IPromise> onResolved)
        {
            return this.Then(onResolved, (Action<Exception>)null, null);
        }

        public IPromise<PromisedT> Then(Action<PromisedT> onResolved)
        {
            return this.Then(onResolved, (Action<Exception>)null, null);
        }

        public IPromise<PromisedT> Then(Action<PromisedT> onResolved, Action<Exception> onRejected)
        {
            return this.Then(onResolved, onRejected, null);
        }

        /// <summary>The promise returned follows the one returned by the handler that runs (a rejection passes on when there is no onRejected).</summary>
        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected, Action<float> onProgress)
        {
            Promise<ConvertedT> result = new Promise<ConvertedT>();
            this.Subscribe(
                result,
                v =>
                {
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
                },
                onProgress);
            return result;
        }

        /// <summary>The promise returned follows the one returned by onResolved; on rejection onRejected runs and the rejection passes on.</summary>
        public IPromise Then(Func<PromisedT, IPromise> onResolved, Action<Exception> onRejected, Action<float> onProgress)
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
                },
                onProgress);
            return result;
        }

        /// <summary>
        /// The promise returned resolves with the same value after onResolved has run; a rejection handled
        /// by onRejected resolves it too (with the default value).
        /// </summary>
        public IPromise<PromisedT> Then(Action<PromisedT> onResolved, Action<Exception> onRejected, Action<float> onProgress)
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
                },
                onProgress);
            return result;
        }

        /// <summary>Maps the value to another one (a throw from <paramref name="transform"/> rejects).</summary>
        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform)
        {
            Promise<ConvertedT> result = new Promise<ConvertedT>();
            this.Subscribe(
                result,
                v => result.Resolve(transform(v)),
                result.Reject,
                null);
            return result;
        }

        public IPromise<PromisedT> Progress(Action<float> onProgress)
        {
            if (onProgress != null)
            {
                this.Subscribe(null, null, onProgress);
            }

            return this;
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

        /// <summary>Resolves with all the values (in order) when all resolve, rejects with the first rejection; its progress is the average of theirs.</summary>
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
            float[] progress = new float[parts.Length];
            int remaining = parts.Length;
            for (int i = 0; i < parts.Length; i++)
            {
                int index = i;
                Action<float> onProgress = p =>
                {
                    progress[index] = p;
                    result.ReportProgressIfPending(progress.Average());
                };
                Action<PromisedT> onResolved = v =>
                {
                    values[index] = v;
                    progress[index] = 1f;
                    remaining--;
                    if (result.CurState != PromiseState.Pending)
                    {
                        return;
                    }

                    if (remaining <= 0)
                    {
                        result.Resolve(values);
                    }
                    else
                    {
                        result.ReportProgressIfPending(progress.Average());
                    }
                };
                Action<Exception> onRejected = ex =>
                {
                    if (result.CurState == PromiseState.Pending)
                    {
                        result.Reject(ex);
                    }
                };

                Promise<PromisedT> own = parts[index] as Promise<PromisedT>;
                if (own != null)
                {
                    own.Subscribe(onResolved, onRejected, onProgress);
                }
                else
                {
                    parts[index].Progress(onProgress);
                    parts[index].Then(onResolved, onRejected);
                }
            }

            return result;
        }

        #endregion
    }
}
