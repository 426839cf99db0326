namespace Belvinia
{
    /// <summary>
    /// The SDK was called wrongly (missing argument, no session, no current profile...); found by the client.
    /// </summary>
    public class InvalidSDKUsageException : BaseException
    {
        public InvalidSDKUsageException(string title, string detail = null, uint statusCode = 0)
            : base("/invalid-sdk-usage", statusCode, title, detail)
        {
        }
    }
}
