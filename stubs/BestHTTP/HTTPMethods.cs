// Stand-in for BestHTTP (Best HTTP, the HTTP client asset): the request methods.
namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get,
        Head,
        Post,
        Put,
        Delete,
        Patch,
        Merge,
        Options
    }
}
