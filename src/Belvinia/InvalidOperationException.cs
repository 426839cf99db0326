namespace Belvinia
{
    /// <summary>
    /// The operation is not allowed in the current state (HTTP 405: not enough items, already claimed, not qualified...).
    /// </summary>
    public class InvalidOperationException : BaseException
    {
        public InvalidOperationException(string title, string detail = null, uint statusCode = 405)
            : base("/invalid-operation", statusCode, title, detail)
        {
        }
    }
}
