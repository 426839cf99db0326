namespace Belvinia
{
    // No reply from the server, retries included.
    public class ServerUnreachableException : BaseException
    {
        public ServerUnreachableException(string title, string detail = null, uint statusCode = 0)
            : base("/server-unreachable", statusCode, title, detail)
        {
        }
    }
}
