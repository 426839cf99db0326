namespace Selrolor.Playlive.IO
{
    /// <summary>
    /// Where downloaded files are kept, by path.
    /// </summary>
    public interface IFileStore
    {
        /// <summary>
        /// Whether a file is kept under the path.
        /// </summary>
        bool Exists(string path);

        /// <summary>
        /// Reads the file kept under the path.
        /// </summary>
        byte[] Read(string path);

        /// <summary>
        /// Keeps the content under the path.
        /// </summary>
        void Write(string path, byte[] content);
    }
}
