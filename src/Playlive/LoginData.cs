/*
 * Base type for session credentials. It holds only the target application id, which a subclass
 * constructor sets once.
 */
namespace Selrolor.Playlive
{
    public abstract class LoginData
    {
        #region Constructors

        protected LoginData(string applicationId)
        {
            this.ApplicationId = applicationId;
        }

        #endregion

        #region Properties

        // Null: the application set in the Registry.
        public string ApplicationId { get; private set; }

        #endregion
    }
}
