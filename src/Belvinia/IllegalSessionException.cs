namespace Belvinia
{
    /// <summary>
    /// The session is missing, unknown or expired (HTTP 401); it may be renewed automatically.
    /// </summary>
    public class IllegalSessionException : BaseException
    {
        public IllegalSessionException(string title, string detail = null, uint statusCode = 401)
            : base("/illegal-session", statusCode, title, detail)
        {
        }
    }
}
