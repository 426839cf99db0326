// Replacement for the RSG promise library (namespace RSG), written for this project so that
// its sources build and run on plain .NET.
using System;

namespace RSG
{
    /// <summary>Arguments of <see cref="Promise.UnhandledException"/>.</summary>
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            this.Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    /// <summary>Thrown when a promise is settled after it was already settled.</summary>
    public class PromiseStateException : Exception
    {
        public PromiseStateException()
        {
        }

        public PromiseStateException(string message) : base(message)
        {
        }
    }
}
