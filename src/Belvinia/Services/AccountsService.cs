namespace Belvinia.Services
{
    using System;
    using System.Collections.Generic;
    using BestHTTP;

    using Entities;
    using Request;

    /// <summary>
    /// Singleton through Instance. The constructor binds the shared SessionsService instance.
    /// </summary>
    public class AccountsService : PlayliveService, IAccountsService
    {
        private static IAccountsService _instance;

        public AccountsService()
        {
            SessionsService = Services.SessionsService.Instance;
        }

        /// <summary>
        /// Created on first access. After ResetInstance the next access builds a fresh instance
        /// with no CurrentAccount.
        /// </summary>
        public static IAccountsService Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new AccountsService();

                return _instance;
            }
        }

        /// <summary>
        /// Warning: 
        /// Resetting the instance could lead to (probably) thrown exceptions in the Playlive service.
        /// </summary>
        public static void ResetInstance()
        {
            _instance = null;
        }

        protected override string BaseServiceUri { get { return "accounts"; } }

        /// <summary>
        /// Requests from this service leave out the domain URL parameter by default.
        /// </summary>
        protected override string DefaultDomainUrlParameter { get { return CommunicationModule.DISABLED_URL_PARAMETER; } }

        /// <summary>
        /// Gets a current player account. This property is set by
        /// GetSingle and Create methods.
        /// </summary>
        public Account CurrentAccount { get; set; }

        /// <summary>
        /// Gets a list of an account that fulfill given @criteria.
        /// </summary>
        /// <param name="criteria">Criteria</param>
        /// <param name="callback">Callback Func, param are Accounts[]</param>
        /// <param name="errorCallback">Callback Func when an exceptions are thrown, param is PlayliveException</param>
        public void Get(Criteria criteria, Action<Account[]> callback, Action<Exception> errorCallback = null)
        {
            Get(criteria, (responseText) => {
                callback(EntityFactory<Account>.CreateArray(responseText));
            }, errorCallback, true);
        }

        /// <summary>
        /// Gets a single account that fulfill given @criteria.
        /// </summary>
        /// <param name="criteria">Criteria</param>
        /// <param name="callback">Callback Func, param is an Account</param>
        /// <param name="errorCallback">Callback Func when an exceptions are thrown, param is PlayliveException</param>
        public void GetSingle(Criteria criteria, Action<Account> callback = null, Action<Exception> errorCallback = null, bool setAsMyAccount = false)
        {
            Get(criteria, (responseText) => {
                // CurrentAccount is set before the callback runs, so the callback can already read
                // it.
                Account account = EntityFactory<Account>.Create(responseText, true);

                if (setAsMyAccount)
                    CurrentAccount = account;    

                if (callback != null) {
                    callback(account);
                }
            }, errorCallback, true);
        }

        public void GetSingleByID(string id, Action<Account> callback = null, Action<Exception> errorCallback = null, bool setAsMyAccount = false)
        {
            Criteria request = new Criteria();
            // The filter has no operator, so the query is "filter.id=<escaped id>". An empty id
            // gives "filter.id=&", and a null id gives "filter.id=None".
            request.Filters["id"] = new Criteria.Filter()
            {
                Value = id
            };
            GetSingle(request, callback, errorCallback, setAsMyAccount);
        }

        /// <summary>
        /// Creates an account.
        /// </summary>
        public void Create(Action<Account> callback, Action<Exception> errorCallback = null, string domain = null, bool setAsMyAccount = true)
        {
            string uri = BaseServiceUri;
            uri = attachUrlParameter("tmp", uri);
            Dictionary<string, string> body = new Dictionary<string, string>();
            
            // With a null domain the body carries no domain key.
            if (domain != null)
            {
                body["domain"] = domain;
            }

            string bodyText = JSONConverter.ToJSON(body);

            Action<string> innerCallback = (text) => {
                try {
                    // The response is parsed as an array and its first element is used. An empty
                    // array throws IndexOutOfRangeException, which the catch below reports.
                    Account[] account = EntityFactory<Account>.CreateArray(text);

                    if (setAsMyAccount)
                        CurrentAccount = account[0];

                    if (callback != null) {
                        callback(account[0]);
                    }
                }
                catch (Exception e) {
                    // Exceptions from parsing and from the user callback itself both go to
                    // errorCallback.
                    CallbackTools.NotifyError(e, errorCallback);
                }
            };
            
            PerformRequest(uri, HTTPMethods.Post, (request, response) => {
                _processPostResponseAsText(request, response, innerCallback, errorCallback, true);
            }, errorCallback, null, bodyText, false, true, true);
        }

        /// <summary>
        /// Create an Account with interface different then dictionary of strings.
        /// </summary>
        public void Create(Account account, Action<Account> callback = null, Action<Exception> errorCallback = null, bool setAsMyAccount = true)
        {
            // innerCallback is null when there is no callback and setAsMyAccount is false; then
            // the response is not parsed.
            Action<string> innerCallback = _constructCreateAccountCallback(callback, setAsMyAccount);
            
            Create(account, innerCallback, errorCallback, false, null, false);
        }

        /// <summary>
        /// Deletes the account of the current session.
        /// </summary>        
        public void Delete(Action callback = null, Action<Exception> errorCallback = null)
        {
            // Requires an active session; the account id comes from it.
            if (!checkSession(errorCallback, true))
            {
                return;
            }
            
            Delete(this.SessionsService.CurrentSession.account_id, callback, errorCallback, null);
        }

        /// <summary>
        /// Updates the account of the current session.
        /// </summary>
        public void Update(Account updateCriteria, Action<Exception> errorCallback = null, Action callback = null)
        {
            if (!checkSession(errorCallback, true))
            {
                return;
            }
            
            Update(this.SessionsService.CurrentSession.account_id, updateCriteria, errorCallback, null, callback);
        }

        private Action<string> _constructCreateAccountCallback(Action<Account> callback, bool setAsMyAccount)
        {
            Action<string> innerCallback = null;

            // A parser is built only if someone uses the result.
            if (callback != null || setAsMyAccount)
            {
                innerCallback = (text) =>
                {
                    Account account = EntityFactory<Account>.Create(text, false);

                    if (setAsMyAccount)
                        CurrentAccount = account;

                    if (callback != null)
                    {
                        callback(account);
                    }
                };
            }

            return innerCallback;
        }

    }//cls
}
