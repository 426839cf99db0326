using System;
using System.Collections;
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive
{
    // The operations are coroutines: run them to their end, then read the outcome from the properties.
    public interface ISessionProvider
    {
        bool IsSessionValid { get; }

        // Null: the provider's own source of credentials.
        LoginData LoginData { get; set; }

        Session Session { get; }

        Exception SessionCreationError { get; }

        IEnumerator CreateSession();

        IEnumerator InjectSession(IHttpRequestHandler handler);

        IEnumerator ValidateSession();
    }
}
