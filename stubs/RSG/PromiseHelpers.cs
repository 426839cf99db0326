// Replacement for the RSG promise library (namespace RSG): plumbing shared by Promise and Promise<T>.
using System;
using System.Threading;

namespace RSG
{
    internal interface IPromiseSink : IRejectable
    {
        bool IsPending { get; }
    }

    internal static class PromiseHelpers
    {
        private static int lastId;

        internal static int NextId()
        {
            return Interlocked.Increment(ref lastId);
        }

        // a throw rejects result when it is still pending
        internal static void Guard(IPromiseSink result, Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                if (result.IsPending)
                {
                    result.Reject(ex);
                }
                else
                {
                    throw;
                }
            }
        }

        internal static PromiseStateException StateError(string attempt, PromiseState state)
        {
            return new PromiseStateException(
                "Attempt to " + attempt + " a promise that is already in state: " + state
                + ", a promise can only be " + attempt + "d when it is still in state: " + PromiseState.Pending);
        }

        internal static Exception NullPromise()
        {
            return new InvalidOperationException("A promise handler returned null instead of a promise");
        }

        /// <summary>
        /// The handler's promise is cast to this Promise class, so another IPromise implementation
        /// throws InvalidCastException, which the caller's Guard turns into a rejection; RSG
        /// follows it through the interface.
        /// </summary>
        internal static void Forward(IPromise inner, Promise result)
        {
            if (inner == null)
            {
                result.Reject(NullPromise());
                return;
            }

            ((Promise)inner).Subscribe(result.Resolve, result.Reject);
        }

        internal static void Forward<T>(IPromise<T> inner, Promise<T> result)
        {
            if (inner == null)
            {
                result.Reject(NullPromise());
                return;
            }

            ((Promise<T>)inner).Subscribe(result.Resolve, result.Reject);
        }
    }
}
