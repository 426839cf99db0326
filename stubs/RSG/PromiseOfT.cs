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

        private List<Action<PromisedT>> resolveHandlers;
        private List<Action<Exception>> rejectHandlers;
        private List<Action<float>> progressHandlers;
        private PromisedT resolveValue;
        private Exception rejectionException;

        #endregion

        #region Construction

        /// <summary>A pending promise, settled later through Resolve or Reject.</summary>
        public Promise()
        {
            this.Id = PromiseHelpers.NextId();
            this.CurState = PromiseState.Pending;
        }

        /// <summary>A promise settled by <paramref name="resolver"/>; a throw from it rejects the promise.</summary>
        public Promise(Action<Action<PromisedT>, Action<Exception>> resolver) : this()
        {
            try
            {
                resolver(this.Resolve, this.Reject);
            }
            catch (Exception ex)
            {
                if (this.CurState != PromiseState.Pending)
                {
                    throw;
                }

                this.Reject(ex);
            }
        }

        #endregion

        #region Properties

        public int Id { get; private set; }

        public string Name { get; private set; }

        public PromiseState CurState { get; private set; }

        bool IPromiseSink.IsPending
        {
            get { return this.CurState == PromiseState.Pending; }
        }

        #endregion

        #region Settling

        public void Resolve(PromisedT value)
        {
            if (this.CurState != PromiseState.Pending)
            {
                throw PromiseHelpers.StateError("resolve", this.CurState);
            }

            this.resolveValue = value;
            this.CurState = PromiseState.Resolved;
            List<Action<PromisedT>> handlers = this.resolveHandlers;
            this.ClearHandlers();
            if (handlers != null)
            {
                foreach (Action<PromisedT> handler in handlers)
                {
                    handler(value);
                }
            }
        }

        public void Reject(Exception ex)
        {
            if (this.CurState != PromiseState.Pending)
            {
                throw PromiseHelpers.StateError("reject", this.CurState);
            }

            this.rejectionException = ex ?? new ArgumentNullException("ex", "A promise was rejected without an exception");
            this.CurState = PromiseState.Rejected;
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

        public void ReportProgress(float progress)
        {
            if (this.CurState != PromiseState.Pending)
            {
                throw PromiseHelpers.StateError("report progress of", this.CurState);
            }

            this.InvokeProgress(progress);
        }

        void IPromiseSink.ReportProgressIfPending(float progress)
        {
            this.ReportProgressIfPending(progress);
        }

        internal void ReportProgressIfPending(float progress)
        {
            if (this.CurState == PromiseState.Pending)
            {
                this.InvokeProgress(progress);
            }
        }

        private void InvokeProgress(float progress)
        {
            if (this.progressHandlers == null)
            {
                return;
            }

            foreach (Action<float> handler in this.progressHandlers.ToArray())
            {
                handler(progress);
            }
        }

        private void ClearHandlers()
        {
            this.resolveHandlers = null;
            this.rejectHandlers = null;
            this.progressHandlers = null;
        }

        /// <summary>Raw subscription: runs at once when settled, else when it settles. No exception guard.</summary>
        internal void Subscribe(Action<PromisedT> onResolved, Action<Exception> onRejected, Action<float> onProgress)
        {
            switch (this.CurState)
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
                        (this.resolveHandlers ?? (this.resolveHandlers = new List<Action<PromisedT>>())).Add(onResolved);
                    }

                    if (onRejected != null)
                    {
                        (this.rejectHandlers ?? (this.rejectHandlers = new List<Action<Exception>>())).Add(onRejected);
                    }

                    if (onProgress != null)
                    {
                        (this.progressHandlers ?? (this.progressHandlers = new List<Action<float>>())).Add(onProgress);
                    }

                    break;
            }
        }

        /// <summary>Subscription on behalf of <paramref name="result"/>: a throw from a handler rejects it; progress is passed on to it.</summary>
        private void Subscribe(IPromiseSink result, Action<PromisedT> onResolved, Action<Exception> onRejected, Action<float> onProgress)
        {
            this.Subscribe(
                v => PromiseHelpers.Guard(result, () => onResolved(v)),
                ex => PromiseHelpers.Guard(result, () => onRejected(ex)),
                p =>
                {
                    onProgress?.Invoke(p);
                    result.ReportProgressIfPending(p);
                });
        }

        #endregion

        #region Chaining

        public IPromise<PromisedT> WithName(string name)
        {
            this.Name = name;
            return this;
        }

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

        /// <summary>Handles a rejection: the promise returned resolves with the value the handler returns (else with the value).</summary>
        public IPromise<PromisedT> Catch(Func<Exception, PromisedT> onRejected)
        {
            Promise<PromisedT> result = new Promise<PromisedT>();
            this.Subscribe(
                result,
                result.Resolve,
                ex =>
                {
                    if (onRejected == null)
                    {
                        result.Reject(ex);
                        return;
                    }

                    result.Resolve(onRejected(ex));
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

        public IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected)
        {
            return this.Then(onResolved, onRejected, null);
        }

        public IPromise Then(Func<PromisedT, IPromise> onResolved, Action<Exception> onRejected)
        {
            return this.Then(onResolved, onRejected, null);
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

        public IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain)
        {
            return this.Then(v => Promise<ConvertedT>.All(chain(v)));
        }

        public IPromise ThenAll(Func<PromisedT, IEnumerable<IPromise>> chain)
        {
            return this.Then(v => Promise.All(chain(v)));
        }

        public IPromise<ConvertedT> ThenRace<ConvertedT>(Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain)
        {
            return this.Then(v => Promise<ConvertedT>.Race(chain(v)));
        }

        public IPromise ThenRace(Func<PromisedT, IEnumerable<IPromise>> chain)
        {
            return this.Then(v => Promise.Race(chain(v)));
        }

        /// <summary>Runs <paramref name="onComplete"/> whatever the outcome, then passes the outcome on (a throw from it rejects).</summary>
        public IPromise<PromisedT> Finally(Action onComplete)
        {
            Promise<PromisedT> result = new Promise<PromisedT>();
            this.Subscribe(
                result,
                v =>
                {
                    onComplete?.Invoke();
                    result.Resolve(v);
                },
                ex =>
                {
                    onComplete?.Invoke();
                    result.Reject(ex);
                },
                null);
            return result;
        }

        /// <summary>Whatever the outcome, goes on with the promise returned by <paramref name="onComplete"/>.</summary>
        public IPromise ContinueWith(Func<IPromise> onComplete)
        {
            Promise result = new Promise();
            this.Subscribe(
                result,
                v => PromiseHelpers.Forward(onComplete(), result),
                ex => PromiseHelpers.Forward(onComplete(), result),
                null);
            return result;
        }

        /// <summary>Whatever the outcome, goes on with the promise returned by <paramref name="onComplete"/>.</summary>
        public IPromise<ConvertedT> ContinueWith<ConvertedT>(Func<IPromise<ConvertedT>> onComplete)
        {
            Promise<ConvertedT> result = new Promise<ConvertedT>();
            this.Subscribe(
                result,
                v => PromiseHelpers.Forward(onComplete(), result),
                ex => PromiseHelpers.Forward(onComplete(), result),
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

        public static IPromise<IEnumerable<PromisedT>> All(params IPromise<PromisedT>[] promises)
        {
            return All((IEnumerable<IPromise<PromisedT>>)promises);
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

        public static IPromise<PromisedT> Race(params IPromise<PromisedT>[] promises)
        {
            return Race((IEnumerable<IPromise<PromisedT>>)promises);
        }

        /// <summary>Settles as the first of <paramref name="promises"/> to settle; its progress is the highest of theirs.</summary>
        public static IPromise<PromisedT> Race(IEnumerable<IPromise<PromisedT>> promises)
        {
            IPromise<PromisedT>[] parts = promises.ToArray();
            if (parts.Length == 0)
            {
                throw new InvalidOperationException("At least 1 input promise must be provided for Race");
            }

            if (parts.Any(p => p == null))
            {
                throw new ArgumentException("A promise of the list is null", "promises");
            }

            Promise<PromisedT> result = new Promise<PromisedT>();
            float[] progress = new float[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                int index = i;
                Action<float> onProgress = p =>
                {
                    progress[index] = p;
                    result.ReportProgressIfPending(progress.Max());
                };
                Action<PromisedT> onResolved = v =>
                {
                    if (result.CurState == PromiseState.Pending)
                    {
                        result.Resolve(v);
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
