namespace Belvinia
{
    /// <summary>
    /// The reply of the server is not what the protocol says (empty body, wrong shape, bad status).
    /// </summary>
    public class ProtocolBrokenException : BaseException
    {
        public ProtocolBrokenException(string title, string detail = null, uint statusCode = 0)
            : base("/protocol-broken", statusCode, title, detail)
        {
        }
    }
}
