namespace Selrolor.Authentication
{
    /// <summary>
    /// Where the player's account credentials are kept between starts.
    /// </summary>
    public interface IEmailPasswordCredentialSource
    {
        /// <summary>
        /// Reads the kept credentials; false (and null) when none are kept.
        /// </summary>
        bool Load(out EmailPasswordLoginData credentials);

        /// <summary>
        /// Forgets the kept credentials.
        /// </summary>
        void Reset();

        /// <summary>
        /// Keeps the credentials in place of the kept ones.
        /// </summary>
        void Save(EmailPasswordLoginData credentials);
    }
}
