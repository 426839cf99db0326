/*
 * Opens an offline session without sending any request. It takes e-mail credentials from the
 * provider's login data, or else from the credential source of the Registry's application. It then
 * derives the account id from the address and opens a session under a new random id.
 */
using System;
using System.Collections;
using Selrolor.Authentication;
using Selrolor.Playlive.Entities;

namespace Selrolor.Playlive.Services
{
    // The account id is made from the e-mail address, so the same credentials give the same account on every start.
    public class PlayliveNoPlayliveSessionProvider : SessionProvider
    {
        #region Constructors

        /// <summary>
        /// No request factory is passed because CreateSession is overridden here and never uses
        /// one.
        /// </summary>
        public PlayliveNoPlayliveSessionProvider()
            : base(null)
        {
        }

        #endregion

        #region SessionProvider

        public override IEnumerator CreateSession()
        {
            EmailPasswordLoginData credentials = this.LoginData as EmailPasswordLoginData;
            if (credentials == null)
            {
                // The stored credentials are consulted only when the login data is not e-mail
                // credentials.
                new PlayerPrefsEmailPasswordCredentialSource(Registry.ApplicationId).Load(out credentials);
            }

            if (credentials == null || string.IsNullOrEmpty(credentials.EmailAddress))
            {
                this.Fail(new UndefinedObjectException("No local account: no credentials are kept for the application."));
                yield break;
            }

            // Login data without an application id falls back to the Registry's application.
            string applicationId = credentials.ApplicationId ?? Registry.ApplicationId;
            // Trimming and lower-casing first make " A@B " and "a@b" map to the same account id.
            // The session id is still a new GUID on every call.
            string accountId = PlayliveNoPlaylive.GenerateId(credentials.EmailAddress.Trim().ToLowerInvariant());
            this.Open(new Session(Guid.NewGuid().ToString("N"), applicationId, accountId));
        }

        #endregion
    }
}
