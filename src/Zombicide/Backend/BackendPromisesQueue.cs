/*
 * Runs operations that return promises one after another. Each one starts only after the
 * previously queued one has settled. The promise that Enqueue returns settles with the operation's
 * own outcome. When the previous entry was rejected, afterFailures decides the next step: with it
 * set, the operation still runs; without it, the returned promise is rejected with the same error,
 * and that rejection passes on to the entries queued later.
 */
using System;
using RSG;

namespace Selrolor.Zombicide.Backend
{
    public class BackendPromisesQueue
    {
        /// <summary>
        /// Starts out resolved, so the first operation queued runs at once.
        /// </summary>
        private IPromise last = Promise.Resolved();

        public IPromise Enqueue(Func<IPromise> operation, bool afterFailures)
        {
            if (operation == null)
            {
                throw new ArgumentNullException("operation");
            }

            IPromise previous = last;
            var result = new Promise();
            Action run = () =>
            {
                IPromise promise;
                try
                {
                    // A null return counts as immediate success, and an exception thrown during
                    // the call becomes a rejection. Either way the result still settles and the
                    // queue keeps moving.
                    promise = operation() ?? Promise.Resolved();
                }
                catch (Exception e)
                {
                    promise = Promise.Rejected(e);
                }
                promise.Then(result.Resolve, result.Reject);
            };
            previous.Then(run, e =>
            {
                if (afterFailures)
                {
                    run();
                }
                else
                {
                    result.Reject(e);
                }
            });

            // The queue goes on after a failure for operations queued with afterFailures
            last = result;
            return result;
        }
    }
}
