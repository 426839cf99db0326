namespace Belvinia
{
    // HTTP 405: not enough items, already claimed, not qualified...
    public class InvalidOperationException : BaseException
    {
        public InvalidOperationException(string title, string detail = null, uint statusCode = 405)
            : base("/invalid-operation", statusCode, title, detail)
        {
        }
    }
}
