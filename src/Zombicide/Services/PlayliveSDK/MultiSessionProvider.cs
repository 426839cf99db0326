/*
 * A session provider that forwards every ISessionProvider member to one inner provider, which
 * callers can swap at run time. When no inner provider is given, a default SessionProvider is
 * built from the registry's request factory on first access. Each switch to a different provider
 * is logged on the session channel. The log line gives the new session's id, application and
 * account, or notes that it has no session yet.
 */
using System;
using System.Collections;
using Selrolor.Playlive;
using Selrolor.Playlive.Entities;
using Selrolor.Playlive.Logging;
using Selrolor.Playlive.Services;

namespace Selrolor.Zombicide.Services.PlayliveSDK
{
    public class MultiSessionProvider : ISessionProvider
    {
        public const string LOG_CHANNEL = "session";
        private ISessionProvider sessionProvider;
        public MultiSessionProvider(ISessionProvider sessionProvider = null)
        {
            this.sessionProvider = sessionProvider;
        }
        public ISessionProvider CurrentSessionProvider
        {
            // The ?? assigns the default only while the field is null, so it is created once and
            // then reused.
            get { return sessionProvider ?? (sessionProvider = new SessionProvider(Registry.SessionRequestFactory)); }
            set {
                if (value == null) throw new ArgumentNullException("value");
                // Wrapping itself would make every forwarded call recurse endlessly.
                if (value == this) throw new InvalidOperationException("Instance by itself couldn't be used as ISessionProvider");
                // Setting the provider that is already current is ignored, so no log line is
                // written for it.
                if (value == CurrentSessionProvider) return;

                sessionProvider = value;
                var message = value.Session != null
                    ? string.Format("Session provider switched to {0} ({1}/{2})", value.Session.Id, value.Session.ApplicationId, value.Session.AccountId)
                    : "Session provider switched to unused session";
                Registry.Log.Log(LOG_CHANNEL, LogSeverity.Info, message);
            }
        }

        #region Implementation of ISessionProvider
        /// <summary>
        /// These members are implemented explicitly, so they are reached only through the
        /// interface. Each one delegates to whichever provider is current at the moment of the
        /// call.
        /// </summary>
        bool ISessionProvider.IsSessionValid
        {
            get { return CurrentSessionProvider.IsSessionValid; }
        }

        LoginData ISessionProvider.LoginData
        {
            get { return CurrentSessionProvider.LoginData; }
            set { CurrentSessionProvider.LoginData = value; }
        }

        Session ISessionProvider.Session
        {
            get { return CurrentSessionProvider.Session; }
        }

        Exception ISessionProvider.SessionCreationError
        {
            get { return CurrentSessionProvider.SessionCreationError; }
        }

        IEnumerator ISessionProvider.CreateSession()
        {
            return CurrentSessionProvider.CreateSession();
        }

        IEnumerator ISessionProvider.InjectSession(IHttpRequestHandler handler)
        {
            return CurrentSessionProvider.InjectSession(handler);
        }

        IEnumerator ISessionProvider.ValidateSession()
        {
            return CurrentSessionProvider.ValidateSession();
        }
        #endregion
    }
}
