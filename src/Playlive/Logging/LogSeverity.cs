namespace Selrolor.Playlive.Logging
{
    /// <summary>
    /// Severity of a log message, from the least to the most severe.
    /// </summary>
    public enum LogSeverity
    {
        Debug,
        Info,
        Warning,
        Error
    }
}
