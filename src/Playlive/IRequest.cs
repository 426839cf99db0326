using System.Collections;

namespace Selrolor.Playlive
{
    /// <summary>
    /// A request to the platform; sending it is a coroutine that ends when the request has been answered.
    /// </summary>
    public interface IRequest
    {
        /// <summary>
        /// Sends the request.
        /// </summary>
        IEnumerator Send();
    }
}
