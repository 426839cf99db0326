using System;
using Selrolor.Playlive.IO;

namespace Selrolor.Playlive
{
    /// <summary>
    /// Makes the requests that download files from addresses outside the platform.
    /// </summary>
    public interface IExternalDownloadRequestFactory
    {
        /// <summary>
        /// Makes the request that downloads the address into the store under the path.
        /// </summary>
        IRequest CreateDownloadRequest(Uri url, string path, IFileStore store);
    }
}
