/*
 * Manages the user's session against the sessions endpoint. It logs in with email and password or
 * with OAuth data, keeps the returned Session as CurrentSession, and logs out. The nested storage
 * keeps the credentials of the last successful login, at most one kind at a time, so RenewSession
 * can repeat that login later. Each Login clears CurrentSession before sending, fills it in
 * OnLoginSuccess and resets the communication abort flag to false. Logout clears the stored
 * credentials, aborts pending requests and sets that flag to true. A lazily created static
 * instance is shared with the topics and transaction services.
 */
using System;
using BestHTTP;
using Belvinia.Entities;
using Belvinia.Request;



namespace Belvinia.Services
{
    public class SessionsService : PlayliveService, ISessionsService
    {
        /// <summary>
        /// Holds the credentials of the last login the server accepted. Each setter keeps the rule
        /// that at most one of the two fields is non-null: a non-null value displaces the other
        /// kind. Assigning null clears only its own field, so clearing both takes two assignments,
        /// as Logout does.
        /// </summary>
        public class AuthenticationDataStorage
        {
            #region fields

            private LoginData lastLoginData = null;
            private OAuthLoginData lastOAuthLoginData = null;

            #endregion

            #region properties
            
                public LoginData LastLoginData
                {
                    get
                    {
                        return lastLoginData;
                    }
                    set
                    {
                        lastLoginData = value;
                        if (value != null)
                        {
                            // Only one can persist at a time
                            lastOAuthLoginData = null;
                        }
                    }
                }

                public OAuthLoginData LastOAuthLoginData
                {
                    get
                    {
                        return lastOAuthLoginData;
                    }
                    set
                    {
                        lastOAuthLoginData = value;
                        if (value != null)
                        {
                            // Only one can persist at a time
                            lastLoginData = null;
                        }
                    }
                }

            #endregion
        }

        #region fields

        /// <summary>
        /// Null until Instance is first read, and again after ResetInstance.
        /// </summary>
        protected static ISessionsService _instance = null;
        /// <summary>
        /// Written only by the Login success callbacks and by Logout, and read by CanRenewSession
        /// and RenewSession, so it survives failed logins.
        /// </summary>
        protected readonly AuthenticationDataStorage authenticationData;

        #endregion

        #region constructors

        public SessionsService()
        {
            // Points the inherited SessionsService reference at this object, so the
            // this.SessionsService.CurrentSession assignments in Login act on this instance's own
            // CurrentSession.
            this.SessionsService = this;
            this.authenticationData = new AuthenticationDataStorage();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Built on first read and then reused. After ResetInstance the next read builds a new
        /// instance with empty authentication data and no CurrentSession.
        /// </summary>
        public static ISessionsService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SessionsService();
                }
                return _instance;
            }
        }

        public static void ResetInstance()
        {
            _instance = null;
        }

        protected override string BaseServiceUri { get { return "sessions"; } }

        public Entities.Session CurrentSession { get; set; }

        #endregion


        #region ISessionsService implementation

        /// <summary>
        /// Wraps the inherited text-based Get: the lambda takes the raw response body and turns it
        /// into a Session array through EntityFactory before calling back.
        /// </summary>
        public void Get(Criteria criteria, Action<Belvinia.Entities.Session[]> callback)
        {
            Get(criteria, (responseText) =>
            {
                callback(EntityFactory<Session>.CreateArray(responseText));
            });
        }

        /// <summary>
        /// Sends the same request as Get but parses the body as one Session, passing true as the
        /// second Create argument, whereas OnLoginSuccess passes false.
        /// </summary>
        public void GetSingle(Criteria criteria, Action<Belvinia.Entities.Session> callback)
        {
            this.Get(criteria, (responseText) =>
            {
                callback(EntityFactory<Session>.Create(responseText, true));
            });
        }

        /// <summary>
        /// Filters by the given id and by Settings.ApplicationID. Settings.ApplicationID reads its
        /// dictionary with the indexer, so this throws KeyNotFoundException when no ID is
        /// registered for the current server instance type.
        /// </summary>
        public void GetSingleByID(string id, Action<Belvinia.Entities.Session> callback)
        {
            Criteria criteria = new Criteria();
            criteria.Filters["id"] = new Criteria.Filter { Value = id };
            criteria.Filters["application_id"] = new Criteria.Filter { Value = Settings.ApplicationID };
            this.GetSingle(criteria, callback);
        }

        /// <summary>
        /// Falls back to the configured application ID when none is passed, builds a LoginData and
        /// delegates to the LoginData overload, which repeats the fallback and the flag reset. This
        /// overload forwards no error callback.
        /// </summary>
        public void Login(string email, string password, Action<Session> callback = null,  string applicationID = null)
        {
			if (string.IsNullOrEmpty (applicationID)) 
			{
				applicationID = Settings.ApplicationID;
			}
            CommunicationModule.AbortCommunication = false;
            LoginData loginData = new LoginData
            {
                email_address = email,
                password = password,
                application_id = applicationID
            };
            Login(loginData, callback);
        }

        /// <summary>
        /// Writes into the caller's LoginData by filling application_id when it is empty. The same
        /// object is stored for renewal only inside the success callback, so a failed login leaves
        /// earlier stored credentials in place while CurrentSession is already null.
        /// </summary>
        public void Login(LoginData loginData, Action<Session> callback = null, Action<System.Exception> errorCallback = null)
        {
            if (string.IsNullOrEmpty(loginData.application_id))
            {
                loginData.application_id = Settings.ApplicationID;
            }
            CommunicationModule.AbortCommunication = false;
            //we have to set to `null` first, otherwhise we can get exception SessionInactiveException
            this.SessionsService.CurrentSession = null;
            Create(loginData, (text) =>
            {
                this.authenticationData.LastLoginData = loginData;
                OnLoginSuccess(text, callback);
            },
            errorCallback);

        }

        /// <summary>
        /// Same flow as the LoginData overload, but it posts to the oauth/mobile suffix. On success
        /// it stores the OAuth data, which discards any stored password login.
        /// </summary>
        public void Login(OAuthLoginData loginData, Action<Session> callback = null, Action<System.Exception> errorCallback = null)
        {
            if (string.IsNullOrEmpty(loginData.application_id))
            {
                loginData.application_id = Settings.ApplicationID;
            }
            CommunicationModule.AbortCommunication = false;
            //we have to set to `null` first, otherwhise we can get exception SessionInactiveException
            this.SessionsService.CurrentSession = null;
            Create(loginData, (text) =>
            {
                this.authenticationData.LastOAuthLoginData = loginData;
                OnLoginSuccess(text, callback);
            },
            errorCallback,
            overridenCustomURLSuffixPath:"oauth/mobile");

        }

        /// <summary>
        /// Without a callback the logout is local only: no Delete request is sent, and pending
        /// requests, session and credentials are cleared at once. With a callback the server
        /// session is deleted first. The same local cleanup then runs only in the success handler,
        /// and errorCallback is handed to Delete.
        /// </summary>
        public void Logout(Action callback = null, Action<System.Exception> errorCallback = null)
        {
            if (callback == null)
            {
                Belvinia.Request.RequestRegistry.AbortAll();
                this.CurrentSession = null;
                CommunicationModule.AbortCommunication = true;
                this.authenticationData.LastLoginData = null;
                this.authenticationData.LastOAuthLoginData = null;
                return;
            }

            // Reads CurrentSession.id, so this path needs a current session.
            Delete(this.CurrentSession.id, () =>
            {
                this.authenticationData.LastLoginData = null;
                this.authenticationData.LastOAuthLoginData = null;
                CommunicationModule.AbortCommunication = true;
                RequestRegistry.AbortAll();
                this.CurrentSession = null;
                callback?.Invoke();
            },
            errorCallback);
        }

        /// <summary>
        /// Builds an absolute URL from the base URI, QueueingEndpointName and the token, joined in
        /// that order by attachUrlParameter, and polls it. A null parse result is reported as
        /// InvalidArgumentException("Session token expired"). The session is only handed to the
        /// callback and is not stored as CurrentSession.
        /// </summary>
        public void GetSessionCreatedWithOauth(string sessionToken, Action<Session> callback, Action<System.Exception> errorCallback = null)
        {
            string url = Settings.BaseUri.AbsoluteUri;
            url = attachUrlParameter(QueueingEndpointName, url);
            url = attachUrlParameter(sessionToken, url);

            pollAsyncronousCreateResult(url, 
            (text) => 
            { 
                Session session = EntityFactory<Session>.Create(text,false);
                if (session == null)
                {
                    InvalidArgumentException exception =
                        new InvalidArgumentException("Session token expired");

                    if (errorCallback != null)
                    {
                        errorCallback(exception);
                    }
                    return;
                }

                if (callback != null)
                {
                    callback(session);                    
                }

            },
            errorCallback);
        }

        /// <summary>
        /// True after any successful login and false after either Logout path, because both of them
        /// clear both credential fields.
        /// </summary>
        public bool CanRenewSession()
        {            
            return (null != authenticationData.LastLoginData || null != authenticationData.LastOAuthLoginData);
        }
        /// <summary>
        /// Repeats the stored login. Password data is checked first, but the storage setters leave
        /// only one kind non-null. OnLoginSuccess replaces CurrentSession, and the caller's
        /// callback is invoked with no arguments.
        /// </summary>
        public void RenewSession(Action callback, Action<Exception> errorCallback)
        {
            if (!this.CanRenewSession())
            {
                CallbackTools.NotifyError(
                        new InvalidSDKUsageException("Authentication data is missing or was removed."),
                        errorCallback);
                return;
            }

            if (authenticationData.LastLoginData != null)
            {
                this.Login(authenticationData.LastLoginData,
                    (session) =>
                    {
                        CallbackTools.Call(callback);
                    }, errorCallback);
            }
            else
            {
                this.Login(authenticationData.LastOAuthLoginData,
                    (session) =>
                    {
                        CallbackTools.Call(callback);
                    }, errorCallback);
            }

        }

        /// <summary>
        /// Whatever EntityFactory returns, including null, becomes CurrentSession before the
        /// optional callback receives it. The method is virtual, so subclasses can change what
        /// happens after both login kinds.
        /// </summary>
        protected virtual void OnLoginSuccess(string responseText, Action<Session> callback)
        {
            this.CurrentSession = EntityFactory<Session>.Create(responseText, false);
            if (callback != null)
            {
                callback(this.CurrentSession);
            }
        }

        #endregion
    }
}
