namespace Selrolor.Playlive.IO
{
    /// <summary>
    /// Where downloaded files are kept. The offline build downloads nothing: the registry has none and hands the
    /// value on to the resources initializer as it is.
    /// </summary>
    public interface IFileStore
    {
    }
}
