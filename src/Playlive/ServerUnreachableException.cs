/*
 * Signals that no platform server can be reached for an operation.
 */
using System;

namespace Selrolor.Playlive
{
    public class ServerUnreachableException : Exception
    {
        public ServerUnreachableException(string message)
            : base(message)
        {
        }
    }
}
