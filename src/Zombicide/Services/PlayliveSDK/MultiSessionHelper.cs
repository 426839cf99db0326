/*
 * Gives static access to the registry's session provider as a MultiSessionProvider. Callers can
 * switch the active provider, or wrap a request so it runs under a given provider.
 */
using System.Collections;
using Selrolor.Playlive;
using Selrolor.Playlive.Services;

namespace Selrolor.Zombicide.Services.PlayliveSDK
{
    public static class MultiSessionHelper
    {
        private static MultiSessionProvider Instance
        {
            // The cast gives null when the registry holds another provider type, and the
            // properties below then throw a NullReferenceException.
            get { return Registry.SessionProvider as MultiSessionProvider; }
        }

        public static ISessionProvider CurrentSessionProvider
        {
            get { return Instance.CurrentSessionProvider; }
            set { Instance.CurrentSessionProvider = value; }
        }

        public static IEnumerator SendRequest(IRequest request, ISessionProvider sessionProvider)
        {
            return new MultiSessionRequestSandbox(request, sessionProvider);
        }
    }
}
