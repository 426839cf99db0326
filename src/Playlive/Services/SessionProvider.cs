/*
 * Keeps the current session and opens one through an ISessionRequestFactory when needed.
 * CreateSession is a coroutine: it clears the state, checks for a factory and login data, sends
 * the request and waits for it, then records the outcome through Open or Fail. Open and Fail keep
 * at most one of Session and SessionCreationError set. ValidateSession runs CreateSession only
 * when there is no session, and InjectSession puts the session id into an Authorization header.
 */
using System;
using System.Collections;
using Selrolor.Playlive.Entities;
using Selrolor.Playlive.Logging;

namespace Selrolor.Playlive.Services
{
    // Without a session request factory (offline) no session can be opened.
    public class SessionProvider : ISessionProvider
    {
        #region Constants

        public const string LOG_CHANNEL = "session";

        #endregion

        #region Fields

        private readonly ISessionRequestFactory requestFactory;

        #endregion

        #region Constructors

        public SessionProvider(ISessionRequestFactory requestFactory)
        {
            this.requestFactory = requestFactory;
        }

        #endregion

        #region ISessionProvider

        public bool IsSessionValid
        {
            // Valid only means a session object is present; nothing here checks whether it has
            // expired.
            get { return this.Session != null; }
        }

        public LoginData LoginData { get; set; }

        public Session Session { get; protected set; }

        public Exception SessionCreationError { get; protected set; }

        public virtual IEnumerator CreateSession()
        {
            // Clearing first means a failed attempt never leaves the previous session in place.
            this.Session = null;
            this.SessionCreationError = null;

            if (this.requestFactory == null)
            {
                this.Fail(new ServerUnreachableException("No session request factory is set: there is no platform server to open a session on."));
                yield break;
            }
            if (this.LoginData == null)
            {
                this.Fail(new UndefinedObjectException("No login data to open a session with."));
                yield break;
            }

            Session created = null;
            Exception error = null;
            // The callbacks store their result in locals. Yielding Send lets the coroutine runner
            // resume here once the request is done, and the locals are read only then.
            IRequest request = this.requestFactory.CreateSessionRequest(this.LoginData, s => created = s, e => error = e);
            yield return request.Send();

            // A request that ends with neither a session nor an error is treated as a failure.
            if (error == null && created == null)
            {
                error = new UndefinedObjectException("The platform opened no session.");
            }
            if (error != null)
            {
                this.Fail(error);
                yield break;
            }
            this.Open(created);
        }

        public IEnumerator InjectSession(IHttpRequestHandler handler)
        {
            // Does nothing without a handler or a session, and yields no steps either way.
            if (handler != null && this.Session != null)
            {
                handler.SetHeader("Authorization", this.Session.Id);
            }
            yield break;
        }

        /// <summary>
        /// Forwards each step of CreateSession so the caller's runner waits just as it would for
        /// CreateSession itself. With a session already present it ends at once.
        /// </summary>
        public IEnumerator ValidateSession()
        {
            if (!this.IsSessionValid)
            {
                IEnumerator creation = this.CreateSession();
                while (creation.MoveNext())
                {
                    yield return creation.Current;
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Subclasses use Open and Fail as well. A success is logged on the "session" channel at
        /// Info and a failure at Warning.
        /// </summary>
        protected void Open(Session session)
        {
            this.Session = session;
            this.SessionCreationError = null;
            Registry.Log.Log(LOG_CHANNEL, LogSeverity.Info, string.Format("Session {0} opened", session));
        }

        protected void Fail(Exception error)
        {
            this.Session = null;
            this.SessionCreationError = error;
            Registry.Log.Log(LOG_CHANNEL, LogSeverity.Warning, string.Format("Session creation failed: {0}", error.Message));
        }

        #endregion
    }
}
