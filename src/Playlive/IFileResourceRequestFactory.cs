namespace Selrolor.Playlive
{
    /// <summary>
    /// Makes the requests that download the content of File resources from the platform. The offline build
    /// downloads nothing: the registry has none and hands the value on to the resources initializer as it is.
    /// </summary>
    public interface IFileResourceRequestFactory
    {
    }
}
