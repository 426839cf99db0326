/*
 * Builds the request that opens a platform session from login data and reports the outcome through
 * callbacks.
 */
using System;
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive
{
    public interface ISessionRequestFactory
    {
        IRequest CreateSessionRequest(LoginData loginData, Action<Session> created, Action<Exception> failed);
    }
}
