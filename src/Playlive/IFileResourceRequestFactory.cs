using Selrolor.Playlive.Entities;
using Selrolor.Playlive.IO;

namespace Selrolor.Playlive
{
    /// <summary>
    /// Makes the requests that download the content of File resources from the platform.
    /// </summary>
    public interface IFileResourceRequestFactory
    {
        /// <summary>
        /// Makes the request that downloads the file into the store.
        /// </summary>
        IRequest CreateFileRequest(FileHandler file, IFileStore store);
    }
}
