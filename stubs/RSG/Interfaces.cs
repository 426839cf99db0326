// Replacement for the RSG promise library (namespace RSG), written for this project so that
// its sources build and run on plain .NET. Synchronous, like the original: handlers attached
// to a settled promise run at once, and settling runs the handlers in the order they were attached.
using System;
using System.Collections.Generic;

namespace RSG
{
    /// <summary>The state a promise is in.</summary>
    public enum PromiseState
    {
        Pending,
        Rejected,
        Resolved
    }

    /// <summary>Something that can be rejected.</summary>
    public interface IRejectable
    {
        void Reject(Exception ex);
    }

    /// <summary>The settling side of a promise with a value.</summary>
    public interface IPendingPromise<PromisedT> : IRejectable
    {
        void Resolve(PromisedT value);
    }

    /// <summary>A promise of an operation without a value.</summary>
    public interface IPromise
    {
        void Done(Action onResolved, Action<Exception> onRejected);

        void Done();

        IPromise Catch(Action<Exception> onRejected);

        IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved);

        IPromise Then(Func<IPromise> onResolved);

        IPromise Then(Action onResolved);

        IPromise Then(Func<IPromise> onResolved, Action<Exception> onRejected);

        IPromise Then(Action onResolved, Action<Exception> onRejected);

        IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(Func<IEnumerable<IPromise<ConvertedT>>> chain);
    }

    /// <summary>A promise of a value.</summary>
    public interface IPromise<PromisedT>
    {
        void Done(Action<PromisedT> onResolved, Action<Exception> onRejected);

        void Done(Action<PromisedT> onResolved);

        void Done();

        IPromise<PromisedT> Catch(Action<Exception> onRejected);

        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved);

        IPromise Then(Func<PromisedT, IPromise> onResolved);

        IPromise<PromisedT> Then(Action<PromisedT> onResolved);

        IPromise<PromisedT> Then(Action<PromisedT> onResolved, Action<Exception> onRejected);

        /// <summary>Maps the value to another one.</summary>
        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform);
    }
}
