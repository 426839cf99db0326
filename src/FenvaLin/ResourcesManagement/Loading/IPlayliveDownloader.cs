using System.Collections.Generic;

namespace FenvaLin.ResourcesManagement.Loading
{
    /// <summary>
    /// Downloader of remote resource files
    /// </summary>
    public interface IPlayliveDownloader
    {
        /// <summary>
        /// Gets the download progress
        /// </summary>
        float DownloadProgress { get; }

        /// <summary>
        /// Gets the total size of the download
        /// </summary>
        long DownloadSize { get; }

        /// <summary>
        /// Gets the files to load
        /// </summary>
        List<string> FilesToLoad { get; }

        /// <summary>
        /// Aborts the download
        /// </summary>
        void Abort();
    }
}
