// Replacement for the RSG promise library (namespace RSG), on plain .NET.
using System;

namespace RSG
{
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception)
        {
            this.Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    // a promise settled twice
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
