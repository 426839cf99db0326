/*
 * Writes messages to the Unity console with a "[Playlive][channel]" prefix and drops any message
 * below a settable minimum severity.
 */
namespace Selrolor.Playlive.Logging
{
    public class Logger
    {
        #region Properties

        public LogSeverity MinimumSeverity { get; set; } = LogSeverity.Info;

        #endregion

        #region Methods

        public void Log(string channel, LogSeverity severity, string message)
        {
            // Relies on the enum order: with the default Info, Debug messages are dropped while
            // Info, Warning and Error pass.
            if (severity < this.MinimumSeverity)
            {
                return;
            }

            string text = string.Format("[Playlive][{0}] {1}", channel, message);
            // Error and Warning use the matching Unity calls; Debug and Info both go to Debug.Log.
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
