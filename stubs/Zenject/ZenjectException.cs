// Replacement for the Zenject dependency-injection library, written for this project (not Zenject's source).
// The exception thrown for binding and resolution errors.

using System;

namespace Zenject
{
    /// <summary>Thrown when a binding is wrong or a dependency cannot be resolved.</summary>
    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message)
        {
        }

        public ZenjectException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
