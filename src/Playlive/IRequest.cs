/*
 * Request whose Send returns an IEnumerator, so it runs step by step as it is iterated.
 */
using System.Collections;

namespace Selrolor.Playlive
{
    public interface IRequest
    {
        IEnumerator Send();
    }
}
