/*
 * Error with the "/server-is-busy" tag; its status code defaults to 503 unless another is passed.
 */
namespace Belvinia
{
    // HTTP 503; the request is retried.
    public class ServerIsBusyException : BaseException
    {
        public ServerIsBusyException(string title, string detail = null, uint statusCode = 503)
            : base("/server-is-busy", statusCode, title, detail)
        {
        }
    }
}
