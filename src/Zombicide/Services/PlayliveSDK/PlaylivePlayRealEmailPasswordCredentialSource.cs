/*
 * Supplies email and password credentials built from a numeric user id and a key. Reset and Save
 * do nothing, so nothing is ever stored through this source.
 */
using Selrolor.Authentication;
using Selrolor.Playlive;

namespace Selrolor.Zombicide.Services.PlayliveSDK
{
    public class PlaylivePlayRealEmailPasswordCredentialSource : IEmailPasswordCredentialSource
    {
        private string email, password;
        public PlaylivePlayRealEmailPasswordCredentialSource(int userId, string userKey)
        {
            // An id of 42 gives "42@" followed by the fixed domain. An id of zero or less gives a
            // null email.
            email = userId > 0 ? string.Format("{0}@partner-users.example", userId) : null;
            password = userKey;
        }
        public bool Load(out EmailPasswordLoginData credentials)
        {
            credentials = null;
            // Both parts must be non-empty, otherwise the credentials stay null and false is
            // returned.
            var result = !string.IsNullOrEmpty(email) && !string.IsNullOrEmpty(password);
            if (result)
                credentials = new EmailPasswordLoginData(email, password, null);
            return result;
        }
        public void Reset()
        {
        }

        public void Save(EmailPasswordLoginData credentials)
        {
        }
    }
}
