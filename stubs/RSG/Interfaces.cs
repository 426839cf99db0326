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

    /// <summary>Id and name of a promise.</summary>
    public interface IPromiseInfo
    {
        int Id { get; }

        string Name { get; }
    }

    /// <summary>The settling side of a promise without a value.</summary>
    public interface IPendingPromise : IRejectable
    {
        int Id { get; }

        void Resolve();

        void ReportProgress(float progress);
    }

    /// <summary>The settling side of a promise with a value.</summary>
    public interface IPendingPromise<PromisedT> : IRejectable
    {
        int Id { get; }

        void Resolve(PromisedT value);

        void ReportProgress(float progress);
    }

    /// <summary>A promise of an operation without a value.</summary>
    public interface IPromise
    {
        int Id { get; }

        IPromise WithName(string name);

        void Done(Action onResolved, Action<Exception> onRejected);

        void Done(Action onResolved);

        void Done();

        IPromise Catch(Action<Exception> onRejected);

        IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved);

        IPromise Then(Func<IPromise> onResolved);

        IPromise Then(Action onResolved);

        IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected);

        IPromise Then(Func<IPromise> onResolved, Action<Exception> onRejected);

        IPromise Then(Action onResolved, Action<Exception> onRejected);

        IPromise<ConvertedT> Then<ConvertedT>(Func<IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected, Action<float> onProgress);

        IPromise Then(Func<IPromise> onResolved, Action<Exception> onRejected, Action<float> onProgress);

        IPromise Then(Action onResolved, Action<Exception> onRejected, Action<float> onProgress);

        IPromise ThenAll(Func<IEnumerable<IPromise>> chain);

        IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(Func<IEnumerable<IPromise<ConvertedT>>> chain);

        IPromise ThenSequence(Func<IEnumerable<Func<IPromise>>> chain);

        IPromise ThenRace(Func<IEnumerable<IPromise>> chain);

        IPromise<ConvertedT> ThenRace<ConvertedT>(Func<IEnumerable<IPromise<ConvertedT>>> chain);

        IPromise Finally(Action onComplete);

        IPromise ContinueWith(Func<IPromise> onComplete);

        IPromise<ConvertedT> ContinueWith<ConvertedT>(Func<IPromise<ConvertedT>> onComplete);

        IPromise Progress(Action<float> onProgress);
    }

    /// <summary>A promise of a value.</summary>
    public interface IPromise<PromisedT>
    {
        int Id { get; }

        IPromise<PromisedT> WithName(string name);

        void Done(Action<PromisedT> onResolved, Action<Exception> onRejected);

        void Done(Action<PromisedT> onResolved);

        void Done();

        IPromise<PromisedT> Catch(Action<Exception> onRejected);

        IPromise<PromisedT> Catch(Func<Exception, PromisedT> onRejected);

        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved);

        IPromise Then(Func<PromisedT, IPromise> onResolved);

        IPromise<PromisedT> Then(Action<PromisedT> onResolved);

        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected);

        IPromise Then(Func<PromisedT, IPromise> onResolved, Action<Exception> onRejected);

        IPromise<PromisedT> Then(Action<PromisedT> onResolved, Action<Exception> onRejected);

        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, IPromise<ConvertedT>> onResolved, Func<Exception, IPromise<ConvertedT>> onRejected, Action<float> onProgress);

        IPromise Then(Func<PromisedT, IPromise> onResolved, Action<Exception> onRejected, Action<float> onProgress);

        IPromise<PromisedT> Then(Action<PromisedT> onResolved, Action<Exception> onRejected, Action<float> onProgress);

        /// <summary>Maps the value to another one.</summary>
        IPromise<ConvertedT> Then<ConvertedT>(Func<PromisedT, ConvertedT> transform);

        IPromise<IEnumerable<ConvertedT>> ThenAll<ConvertedT>(Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain);

        IPromise ThenAll(Func<PromisedT, IEnumerable<IPromise>> chain);

        IPromise<ConvertedT> ThenRace<ConvertedT>(Func<PromisedT, IEnumerable<IPromise<ConvertedT>>> chain);

        IPromise ThenRace(Func<PromisedT, IEnumerable<IPromise>> chain);

        IPromise<PromisedT> Finally(Action onComplete);

        IPromise ContinueWith(Func<IPromise> onComplete);

        IPromise<ConvertedT> ContinueWith<ConvertedT>(Func<IPromise<ConvertedT>> onComplete);

        IPromise<PromisedT> Progress(Action<float> onProgress);
    }
}
