using System;
using System.Collections;
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive
{
    /// <summary>
    /// Opens and keeps the player's session with the platform. Its operations are coroutines: run them to their end
    /// (e.g. yield them from a coroutine), then read the outcome from the properties.
    /// </summary>
    public interface ISessionProvider
    {
        /// <summary>
        /// Whether a session is open.
        /// </summary>
        bool IsSessionValid { get; }

        /// <summary>
        /// Credentials to open the next session with (null: the provider's own source of credentials).
        /// </summary>
        LoginData LoginData { get; set; }

        /// <summary>
        /// The open session, null when none is.
        /// </summary>
        Session Session { get; }

        /// <summary>
        /// Why the last <see cref="CreateSession"/> failed, null when it succeeded.
        /// </summary>
        Exception SessionCreationError { get; }

        /// <summary>
        /// Opens a new session.
        /// </summary>
        IEnumerator CreateSession();

        /// <summary>
        /// Puts the open session into an outgoing request.
        /// </summary>
        IEnumerator InjectSession(IHttpRequestHandler handler);

        /// <summary>
        /// Makes sure a session is open, opening one when none is.
        /// </summary>
        IEnumerator ValidateSession();
    }
}
