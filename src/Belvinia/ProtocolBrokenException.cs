/*
 * Thrown when a reply is not JSON or lacks the expected array, object or count.
 */
namespace Belvinia
{
    public class ProtocolBrokenException : BaseException
    {
        public ProtocolBrokenException(string title, string detail = null, uint statusCode = 0)
            : base("/protocol-broken", statusCode, title, detail)
        {
        }
    }
}
