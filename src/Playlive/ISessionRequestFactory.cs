using System;
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive
{
    /// <summary>
    /// Makes the requests that open sessions on a platform server.
    /// </summary>
    public interface ISessionRequestFactory
    {
        /// <summary>
        /// Makes the request that opens a session for the credentials; when sent, it calls one of the two callbacks.
        /// </summary>
        IRequest CreateSessionRequest(LoginData loginData, Action<Session> created, Action<Exception> failed);
    }
}
