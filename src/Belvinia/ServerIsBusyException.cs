namespace Belvinia
{
    /// <summary>
    /// The server cannot take the request now (HTTP 503); the request is retried.
    /// </summary>
    public class ServerIsBusyException : BaseException
    {
        public ServerIsBusyException(string title, string detail = null, uint statusCode = 503)
            : base("/server-is-busy", statusCode, title, detail)
        {
        }
    }
}
