using System;

namespace Selrolor.Playlive
{
    /// <summary>
    /// The platform server could not be reached.
    /// </summary>
    public class ServerUnreachableException : Exception
    {
        public ServerUnreachableException(string message)
            : base(message)
        {
        }
    }
}
