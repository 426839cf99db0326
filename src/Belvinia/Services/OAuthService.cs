/*
 * Links a player's session or account to external OAuth providers. In the redirect flow, LogIn or
 * EnableAuthorization posts a provider name and expects a 303 reply; the location header and a
 * token or account-id header are passed back. In the token flow, a provider user id and access
 * token are sent, plus a token secret for twitter, either to SessionsService.Login or to the
 * inherited Create. Other methods remove a provider link, list links for the session's account,
 * poll a queued result by id and count existing links for a provider user id. Provider names are
 * checked against the fixed list in OAuthProviders.
 */
using System;
using BestHTTP;
using System.Collections.Generic;

namespace Belvinia.Services
{
    public class OAuthService : PlayliveService, IOAuthService
    {
        #region OAuth Providers

        /// <summary>
        /// Provider names as sent in provider_name; isValidProvider and IsUserIdUsed accept only
        /// exact, case-sensitive matches against SupportedProviders, so "Facebook" is rejected
        /// while "facebook" passes.
        /// </summary>
        public static class OAuthProviders
        {
            public const string Facebook = "facebook";
            public const string GoogleOAuth2 = "google_oauth2";
            public const string Twitter = "twitter";
            public const string VK = "vk";
            public const string Foursquare = "foursquare";
            public const string GitHub = "github";
            public const string LinkedIn = "linkedin";
            public const string MicrosoftLive = "microsoftlive";
            public const string DeviantArt = "deviantart";

            /// <summary>
            /// The SupportedProviders property below returns this same array instance, not a copy.
            /// </summary>
            public static readonly string[] SupportedProviders =
            {
                Facebook, GoogleOAuth2, Twitter, VK, Foursquare, GitHub, LinkedIn, MicrosoftLive, DeviantArt
            };
        }

        #endregion

        #region Service Constants

        protected override string BaseServiceUri { get { return "accounts/oauth"; } }
        protected override string DefaultDomainUrlParameter { get { return Belvinia.Services.CommunicationModule.DISABLED_URL_PARAMETER; } }

        #endregion

        public OAuthService()
        {
            // Keeps any session service already assigned and only falls back to the singleton when
            // none is set.
            if (SessionsService == null) SessionsService = Belvinia.Services.SessionsService.Instance;
        }

        #region IOAuthService API

        public string[] SupportedProviders
        {
            get
            {
                return OAuthProviders.SupportedProviders;
            }
        }

        #region Instance

        /// <summary>
        /// Cached by Instance; ResetInstance clears it so the next read builds a new service.
        /// </summary>
        private static OAuthService _instance = null;

        public static IOAuthService Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new OAuthService();
                }

                return _instance;
            }
        }

        public static void ResetInstance()
        {
            _instance = null;
        }

        #endregion

        #region Login

        /// <summary>
        /// Redirect-based login: validates the provider, then posts provider_name and
        /// application_id to "sessions/oauth" under the configured base.
        /// </summary>
        public void LogIn(string providerName, Action<string, string> callback, Action<Exception> errorCallback = null)
        {
            if (!isValidProvider(providerName, errorCallback))
                return;

            string uri = string.Empty;
            // Adds a slash only when the base lacks one, so a base ending in "api" or in "api/"
            // both give "api/sessions/oauth".
            if (Settings.BaseUri.OriginalString.EndsWith("/"))
            {
                uri = String.Format("{0}sessions/oauth", Settings.BaseUri.OriginalString);
            }
            else
            {
                uri = String.Format("{0}/sessions/oauth", Settings.BaseUri.OriginalString);
            }

            string postBody = JSONConverter.ToJSON(new Dictionary<string, string>() {
                { "provider_name", providerName },
                { "application_id", Settings.ApplicationID },
            });

            // No headers are passed here, unlike EnableAuthorization, which sends
            // createStandardHeaders().
            PerformRequest(uri,
                           HTTPMethods.Post,
                           delegate(Request.IRequest request, Request.IResponse response)
                           {
                               // Only a 303 carrying a location header counts as success; the
                               // redirect URL and the session-token header go to callback. Any
                               // other reply becomes an InvalidArgumentException holding the body
                               // text, and is dropped if errorCallback is null.
                               if (response.StatusCode == 303 && response.Headers.ContainsKey("location"))
                               {
                                   if (callback != null)
                                   {
                                       string redirectUrl = response.Headers["location"];
                                       string sessionToken = response.Headers["session-token"];

                                       callback(redirectUrl, sessionToken);
                                   }
                               }
                               else if (errorCallback != null)
                               {
                                   InvalidArgumentException err = new InvalidArgumentException("Server returned invalid response: " + response.BodyAsText);
                                   errorCallback(err);
                               }
                           },
                           errorCallback,
                           null,
                           postBody,
                           true
                           );
        }

        /// <summary>
        /// Token-based login: needs non-empty userID, accessToken and providerName, but does not
        /// check providerName against the supported list. The assembled OAuthLoginData, including
        /// application id and autoCreateAccount, is handed to SessionsService.Login.
        /// </summary>
        public void LogIn(string providerName, string userID, string accessToken, bool autoCreateAccount = true,
                          Action<Belvinia.Entities.Session> callback = null, Action<Exception> errorCallback = null, string tokenSecret = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(userID, "userID", errorCallback))
                return;

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(accessToken, "accessToken", errorCallback))
                return;

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(providerName, "providerName", errorCallback))
                return;

            // Twitter tokens come with a secret, so for that provider a missing tokenSecret stops
            // the call.
            if("twitter" == providerName){
                if(!ValidatorTools.StringArgumentIsNotNullOrEmpty(tokenSecret, "token secret", errorCallback))
                    return;
            }

            Entities.OAuthLoginData loginData = new Belvinia.Entities.OAuthLoginData
            {
                user_id = userID,
                provider_name = providerName,
                access_token = accessToken,
                application_id = Settings.ApplicationID,
                auto_create_account = autoCreateAccount,
                token_secret = tokenSecret
            };

            SessionsService.Login(loginData, callback, errorCallback);
        }

        #endregion

        #region Authorize

        /// <summary>
        /// Redirect-based linking of a provider to the logged-in account. Unlike LogIn, it requires
        /// a session and sends standard headers. On a 303 it returns the location and the
        /// oauth-account-id header.
        /// </summary>
        public void EnableAuthorization(string providerName, System.Action<string, string> callback, Action<Exception> errorCallback = null)
        {
            if (!isValidProvider(providerName, errorCallback))
                return;

            if (!checkSession(errorCallback))
                return;
            
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(providerName, "provider name", errorCallback))
                return;

            // createBaseUri gives an absolute "accounts/oauth" path rather than the relative
            // BaseServiceUri.
            string uri = createBaseUri();

            string postBody = JSONConverter.ToJSON(new Dictionary<string, string>() {
                { "provider_name", providerName },
            });

            PerformRequest(uri,
                           HTTPMethods.Post,
                           delegate(Request.IRequest request, Request.IResponse response)
                           {
                               if (response.StatusCode == 303 && response.Headers.ContainsKey("location"))
                               {
                                   if (callback != null)
                                   {
                                       string redirectUrl = response.Headers["location"];
                                       string oauthId = response.Headers["oauth-account-id"];

                                       if (callback != null)
                                       {
                                           callback(redirectUrl, oauthId);
                                       }
                                   }
                               }
                               else if (errorCallback != null)
                               {
                                   InvalidArgumentException err = new InvalidArgumentException("Server returned invalid response: " + response.BodyAsText);
                                   errorCallback(err);
                               }
                           },
                           errorCallback,
                           createStandardHeaders(),
                           postBody,
                           true
                           );
        }

        /// <summary>
        /// Token-based linking: same argument rules as the token LogIn. The data carries no
        /// application id or auto-create flag, and the created record is parsed into an
        /// OAuthAccount.
        /// </summary>
        public void EnableAuthorization(string providerName, string userID, string accessToken,
                                        System.Action<Belvinia.Entities.OAuthAccount> callback,
                                        Action<Exception> errorCallback = null, string tokenSecret = null)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(userID, "userID", errorCallback))
                return;

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(accessToken, "accessToken", errorCallback))
                return;

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(providerName, "providerName", errorCallback))
                return;

            if("twitter" == providerName){
                if(!ValidatorTools.StringArgumentIsNotNullOrEmpty(tokenSecret, "token secret", errorCallback))
                    return;
            }

            Entities.OAuthLoginData authData = new Belvinia.Entities.OAuthLoginData
            {
                user_id = userID,
                provider_name = providerName,
                access_token = accessToken,
                token_secret = tokenSecret
            };

            Create(authData,
                   delegate(string text)
                   {
                       if (callback != null)
                       {
                           callback(Belvinia.Entities.EntityFactory<Belvinia.Entities.OAuthAccount>.Create(text));
                       }
                   },
                   errorCallback,
                   true,
                   "mobile"
                   );
        }

        /// <summary>
        /// Removes a provider link with DELETE on accounts/oauth, then application id, then
        /// provider name. Only a 200 reply reaching this handler invokes callback; any other status
        /// reaching it calls neither callback.
        /// </summary>
        public void DisableAuthorization(string providerName, System.Action callback = null, System.Action<Exception> errorCallback = null)
        {
            if (!isValidProvider(providerName, errorCallback))
                return;

            if (!checkSession(errorCallback))
                return;

            // A session that exists but has no account id is reported here, before any request.
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(SessionsService.CurrentSession.account_id, "account id", errorCallback))
                return;

            string uri = createBaseUri();
            uri = attachUrlParameter(Settings.ApplicationID, uri);
            uri = attachUrlParameter(providerName, uri);

            PerformRequest(uri,
                           HTTPMethods.Delete,
                           delegate (Request.IRequest request, Request.IResponse response)
                           {
                               if (response.StatusCode == 200)
                               {
                                   if (callback != null)
                                   {
                                       callback();
                                   }
                               }
                           },
                           errorCallback,
                           createStandardHeaders(),
                           null,
                           true
                           );
        }

        /// <summary>
        /// Lists OAuthAccount records for the session's account. Application id and account id are
        /// sent as query-string filters on accounts/oauth.
        /// </summary>
        public void GetMyEnabledProviders(Action<Entities.OAuthAccount[]> callback, Action<Exception> errorCallback)
        {
            if (!checkSession(errorCallback))
                return;

            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(SessionsService.CurrentSession.account_id, "account id", errorCallback))
                return;

            string uri = createBaseUri();
            Criteria criteria = new Criteria();
            criteria.Filters.AddSimpleValueFilter("application_id", Settings.ApplicationID);
            criteria.Filters.AddSimpleValueFilter("account_id", SessionsService.CurrentSession.account_id);

            // attachQueryString turns the two filters into the query part of the GET path.
            uri = attachQueryString(criteria, null, uri);

            Get(uri,
                delegate(string text)
                {
                    Belvinia.Entities.OAuthAccount[] result = Belvinia.Entities.EntityFactory<Belvinia.Entities.OAuthAccount>.CreateArray(text);

                    if (callback != null)
                    {
                        callback(result);
                    }
                },
                errorCallback,
                true
                );
        }

        /// <summary>
        /// Builds the path from Settings.BaseUri.AbsoluteUri plus "queued" and the id. It hands
        /// this to the inherited polling helper and parses the text it delivers into an
        /// OAuthAccount.
        /// </summary>
        public void GetOAuthAccountById(string id, Action<Belvinia.Entities.OAuthAccount> callback, Action<Exception> errorCallback)
        {
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(id, "oauth account id", errorCallback))
                return;

            string uri = Settings.BaseUri.AbsoluteUri;
            uri = attachUrlParameter("queued", uri);
            uri = attachUrlParameter(id, uri);

            pollAsyncronousCreateResult(uri,
                delegate(string text)
                {
                    Belvinia.Entities.OAuthAccount response = Belvinia.Entities.EntityFactory<Belvinia.Entities.OAuthAccount>.Create(text);

                    if (callback != null)
                    {
                        callback(response);
                    }
                }, errorCallback);
        }

        #endregion

        #region IOAuthService

        /// <summary>
        /// Reports through callback whether any link exists for this provider user id in the
        /// current application. The callback is required here, because the answer is only delivered
        /// through it.
        /// </summary>
        public void IsUserIdUsed(string userId, string providerName, Action<bool> callback, Action<Exception> errorCallback)
        {
            if (!ValidatorTools.ArgumentIsNotNull(callback, "callback", errorCallback))
                return ;
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(userId, "user id", errorCallback))
                return;
            if (!ValidatorTools.StringArgumentIsNotNullOrEmpty(providerName, "provider name", errorCallback))
                return;

            var supportedProviders = OAuthProviders.SupportedProviders;

            int i = 0;
            // Linear search; i ends equal to Length only when no entry matched.
            for (; i < supportedProviders.Length; ++i)
            {
                if (supportedProviders[i] == providerName)
                {
                    break;
                }
            }

            if (supportedProviders.Length == i)
            {
                const string message = "Provider not supported";
                // Unsupported names here raise InvalidArgumentException, while isValidProvider
                // raises InvalidSDKUsageException.
                var exception = new InvalidArgumentException(message, message);
                CallbackTools.NotifyError(exception, errorCallback);
                return ;
            }

            var criteria = new Criteria();
            criteria.Filters.AddSimpleValueFilter("application_id", GetCurrentApplicationId());
            criteria.Filters.AddSimpleValueFilter("provider_name", providerName);
            criteria.Filters.AddSimpleValueFilter("user_id", userId);
            // The server returns a count of matching links; any non-zero value means the user id
            // is already used, for example 2 gives true and 0 gives false.
            Count(criteria,
                  (uint cnt) =>
                  {
                      callback(cnt != 0);
                  }, errorCallback);
        }

        #endregion

        #endregion

        #region Utilities

        /// <summary>
        /// Ordinal, case-sensitive lookup; a null providerName matches nothing and yields the
        /// message "Provider:  is not supported".
        /// </summary>
        bool isValidProvider(string providerName, System.Action<Exception> errorCallback)
        {
            foreach (string availableProvider in SupportedProviders)
            {
                if (availableProvider.Equals(providerName))
                {
                    return true;
                }
            }

            if (errorCallback != null)
            {
                InvalidSDKUsageException err = new InvalidSDKUsageException("Provider: " + providerName + " is not supported");
                errorCallback(err);
            }

            return false;
        }

        /// <summary>
        /// Absolute "accounts/oauth" URL built from the original base string, adding a slash only
        /// when the base lacks one.
        /// </summary>
        string createBaseUri()
        {
            if (Settings.BaseUri.OriginalString.EndsWith("/"))
            {
                return String.Format("{0}accounts/oauth", Settings.BaseUri.OriginalString);
            }
            else
            {
                return String.Format("{0}/accounts/oauth", Settings.BaseUri.OriginalString);
            }
        }

        string getRedirectUriParameter(string providerName, string uri)
        {
            // parameter redirect_uri is not sent for twitter

            if (OAuthProviders.Twitter.Equals(providerName))
            {
                return null;
            }

            // Splits on '?' and '&' and unescapes the first piece that starts with "redirect_uri",
            // keeping its name. For "x?a=1&redirect_uri=y%2Fz" the pieces are "x", "a=1" and
            // "redirect_uri=y%2Fz", and the result is "redirect_uri=y/z".
            string[] parts = uri.Split(new char[] { '?', '&' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var part in parts)
            {
                if (part.StartsWith("redirect_uri"))
                {
                    return UnityEngine.WWW.UnEscapeURL(part);
                }
            }

            return null;
        }

        #endregion
    }
}
