namespace Selrolor.Playlive.IO
{
    // Offline nothing is downloaded: the Registry has none and hands it on to ResourcesInitializer as it is.
    public interface IFileStore
    {
    }
}
