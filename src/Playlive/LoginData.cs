namespace Selrolor.Playlive
{
    /// <summary>
    /// Credentials a session is opened with.
    /// </summary>
    public abstract class LoginData
    {
        #region Constructors

        protected LoginData(string applicationId)
        {
            this.ApplicationId = applicationId;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Application the credentials are for (null: the application set in the Registry).
        /// </summary>
        public string ApplicationId { get; private set; }

        #endregion
    }
}
