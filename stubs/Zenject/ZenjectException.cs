// Replacement for the Zenject dependency-injection library (not Zenject's source): the exception of binding and
// resolution errors.

using System;

namespace Zenject
{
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
