/*
 * Error type for an undefined object, giving BaseException the "/undefined-object" type and a
 * default code of 404.
 */
namespace Belvinia
{
    // HTTP 404.
    public class UndefinedObjectException : BaseException
    {
        public UndefinedObjectException(string title, string detail = null, uint statusCode = 404)
            : base("/undefined-object", statusCode, title, detail)
        {
        }
    }
}
