/*
 * Contract for setting a named header value on a request.
 */
namespace Selrolor.Playlive
{
    public interface IHttpRequestHandler
    {
        void SetHeader(string name, string value);
    }
}
