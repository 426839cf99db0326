namespace Selrolor.Playlive.Logging
{
    // From the least to the most severe (Logger compares them).
    public enum LogSeverity
    {
        Debug,
        Info,
        Warning,
        Error
    }
}
