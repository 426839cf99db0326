namespace Belvinia
{
    // Refused by the client's checks or by the server (HTTP 400).
    public class InvalidArgumentException : BaseException
    {
        public InvalidArgumentException(string title, string detail = null, uint statusCode = 400)
            : base("/invalid-argument", statusCode, title, detail)
        {
        }
    }
}
