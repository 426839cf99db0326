namespace Selrolor.Playlive
{
    /// <summary>
    /// An outgoing HTTP request being prepared, into which the session provider puts the session.
    /// </summary>
    public interface IHttpRequestHandler
    {
        /// <summary>
        /// Sets a header of the request.
        /// </summary>
        void SetHeader(string name, string value);
    }
}
