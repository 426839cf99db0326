namespace Belvinia
{
    /// <summary>
    /// No reply from the server, retries included.
    /// </summary>
    public class ServerUnreachableException : BaseException
    {
        public ServerUnreachableException(string title, string detail = null, uint statusCode = 0)
            : base("/server-unreachable", statusCode, title, detail)
        {
        }
    }
}
