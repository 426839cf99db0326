namespace Belvinia
{
    /// <summary>
    /// The object asked for does not exist (HTTP 404).
    /// </summary>
    public class UndefinedObjectException : BaseException
    {
        public UndefinedObjectException(string title, string detail = null, uint statusCode = 404)
            : base("/undefined-object", statusCode, title, detail)
        {
        }
    }
}
