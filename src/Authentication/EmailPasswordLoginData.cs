/*
 * Holds the email address and password for one login, and passes the application id on to the
 * LoginData base; the constructor sets all three values and nothing changes them afterwards.
 */
using Selrolor.Playlive;

namespace Selrolor.Authentication
{
    public class EmailPasswordLoginData : LoginData
    {
        #region Constructors

        public EmailPasswordLoginData(string emailAddress, string password, string applicationId)
            : base(applicationId)
        {
            this.EmailAddress = emailAddress;
            this.Password = password;
        }

        #endregion

        #region Properties

        public string EmailAddress { get; private set; }

        public string Password { get; private set; }

        #endregion

        public override string ToString()
        {
            // Puts only the email address in braces, so an address X gives "{X}" and the password
            // is left out of the text.
            return string.Format("{{{0}}}", this.EmailAddress);
        }
    }
}
