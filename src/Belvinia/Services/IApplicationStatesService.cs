/*
 * Queries State entities by criteria or ID, and creates one from an action name plus an
 * AppliedState. Results return as entities through callbacks.
 */
using Belvinia.Entities;
using System;

namespace Belvinia.Services
{
    public interface IApplicationStatesService : IService, ICommunicationModule
    {
        void Get(Criteria criteria, Action<State[]> callback, Action<Exception> errorCallback = null);

        void GetSingle(Criteria criteria, Action<State> callback, Action<Exception> errorCallback = null);

        void GetSingleByID(string id, Action<State> callback, Action<Exception> errorCallback = null);

        void Create(string action, AppliedState state, Action<State> callback = null, Action<Exception> errorCallback = null);
    }
}
