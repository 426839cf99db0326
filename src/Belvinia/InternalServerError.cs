/*
 * Server failure error with the "/internal-server-error" tag; its status code defaults to 500, and
 * callers may pass a higher one.
 */
namespace Belvinia
{
    // HTTP 500 and above.
    public class InternalServerError : BaseException
    {
        public InternalServerError(string title, string detail = null, uint statusCode = 500)
            : base("/internal-server-error", statusCode, title, detail)
        {
        }
    }
}
