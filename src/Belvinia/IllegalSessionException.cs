namespace Belvinia
{
    // HTTP 401: missing, unknown or expired session; it may be renewed automatically.
    public class IllegalSessionException : BaseException
    {
        public IllegalSessionException(string title, string detail = null, uint statusCode = 401)
            : base("/illegal-session", statusCode, title, detail)
        {
        }
    }
}
