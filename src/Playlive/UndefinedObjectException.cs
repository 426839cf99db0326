/*
 * Signals that an expected object, such as credentials or a session, is missing.
 */
using System;

namespace Selrolor.Playlive
{
    public class UndefinedObjectException : Exception
    {
        public UndefinedObjectException(string message)
            : base(message)
        {
        }
    }
}
