// Stand-in for BestHTTP (Best HTTP, the HTTP client asset), written for this project: the states a request goes through.
namespace BestHTTP
{
    public enum HTTPRequestStates
    {
        /// <summary>Made, not sent yet.</summary>
        Initial,
        /// <summary>Send was called.</summary>
        Queued,
        /// <summary>On the wire.</summary>
        Processing,
        /// <summary>A reply came (whatever its status code).</summary>
        Finished,
        /// <summary>No reply: the connection failed.</summary>
        Error,
        /// <summary>Abort was called.</summary>
        Aborted,
        ConnectionTimedOut,
        /// <summary>No reply within the request's Timeout.</summary>
        TimedOut
    }
}
