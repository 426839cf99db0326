using System;

namespace Selrolor.Playlive
{
    /// <summary>
    /// The object asked for (an account, a resource, ...) does not exist.
    /// </summary>
    public class UndefinedObjectException : Exception
    {
        public UndefinedObjectException(string message)
            : base(message)
        {
        }
    }
}
