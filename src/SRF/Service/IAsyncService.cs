namespace SRF.Service
{
    /// <summary>
    /// Service which loads asynchronously (eg. maybe needs to load a scene or download some data before being ready for use).
    /// </summary>
    public interface IAsyncService
    {
        /// <summary>
        /// False until asynchronous loading completes; check before using the service.
        /// </summary>
        bool IsLoaded { get; }
    }
}
