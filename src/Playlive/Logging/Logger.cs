namespace Selrolor.Playlive.Logging
{
    /// <summary>
    /// The SDK's log: messages by channel ("session", "resources", ...) and severity, written to the Unity console
    /// (UnityEngine.Debug) as "[Playlive][channel] message"; messages below <see cref="MinimumSeverity"/> are dropped.
    /// </summary>
    public class Logger
    {
        #region Properties

        /// <summary>
        /// Least severity written.
        /// </summary>
        public LogSeverity MinimumSeverity { get; set; } = LogSeverity.Info;

        #endregion

        #region Methods

        /// <summary>
        /// Writes a message of a channel.
        /// </summary>
        public void Log(string channel, LogSeverity severity, string message)
        {
            if (severity < this.MinimumSeverity)
            {
                return;
            }

            string text = string.Format("[Playlive][{0}] {1}", channel, message);
            switch (severity)
            {
                case LogSeverity.Error:
                    UnityEngine.Debug.LogError(text);
                    break;
                case LogSeverity.Warning:
                    UnityEngine.Debug.LogWarning(text);
                    break;
                default:
                    UnityEngine.Debug.Log(text);
                    break;
            }
        }

        #endregion
    }
}
