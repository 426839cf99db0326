namespace Belvinia
{
    // Found by the client (missing argument, no session, no current profile...).
    public class InvalidSDKUsageException : BaseException
    {
        public InvalidSDKUsageException(string title, string detail = null, uint statusCode = 0)
            : base("/invalid-sdk-usage", statusCode, title, detail)
        {
        }
    }
}
