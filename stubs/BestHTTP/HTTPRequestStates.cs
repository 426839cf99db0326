// Stand-in for BestHTTP (Best HTTP, the HTTP client asset): the states a request goes through.
namespace BestHTTP
{
    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        // a reply came, whatever its status code
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut
    }
}
