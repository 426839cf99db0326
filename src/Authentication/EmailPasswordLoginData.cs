using Selrolor.Playlive;

namespace Selrolor.Authentication
{
    /// <summary>
    /// Credentials of an account: its e-mail address and password.
    /// </summary>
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

        /// <summary>
        /// E-mail address of the account.
        /// </summary>
        public string EmailAddress { get; private set; }

        /// <summary>
        /// Password of the account.
        /// </summary>
        public string Password { get; private set; }

        #endregion

        public override string ToString()
        {
            return string.Format("{{{0}}}", this.EmailAddress);
        }
    }
}
