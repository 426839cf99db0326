// Replacement for the RSG promise library (namespace RSG): its interfaces.
using System;
using System.Collections.Generic;

namespace RSG
{
    public enum PromiseState
    {
        Pending,
        Rejected,
        Resolved
    }

    public interface IRejectable
    {
        void Reject(Exception ex);
    }

    public interface IPendingPromise<PromisedT> : IRejectable
    {
        void Resolve(PromisedT value);
    }

    /// <summary>
    /// This declares only part of RSG's IPromise, which also has members such as Finally,
    /// ContinueWith and Progress.
    /// </summary>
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

        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform);
    }
}
