using System;
using Selrolor.Playlive.IO;
using Selrolor.Playlive.Logging;

namespace Selrolor.Playlive.Services
{
    /// <summary>
    /// The SDK's configuration, set by the game at start: the application, the platform and the services the SDK works with.
    /// The defaults are those of the offline (NoPlaylive) build: no server, hence no request factories and no file store.
    /// </summary>
    public static class Registry
    {
        #region Constants

        /// <summary>
        /// Version of the platform API the SDK speaks.
        /// </summary>
        public const string VersionAPI = "1.0.0-noplaylive";

        #endregion

        #region Properties

        /// <summary>
        /// Identifier of the game's application on the platform.
        /// </summary>
        public static string ApplicationId { get; set; }

        /// <summary>
        /// Address of the platform.
        /// </summary>
        public static Uri PlatformURL { get; set; } = new Uri("https://localhost");

        /// <summary>
        /// Provider of the player's session (none until the game sets one).
        /// </summary>
        public static ISessionProvider SessionProvider { get; set; }

        /// <summary>
        /// Makes the requests that open sessions on the platform server (none offline).
        /// </summary>
        public static ISessionRequestFactory SessionRequestFactory { get; set; }

        /// <summary>
        /// Makes the requests that download File resources (none offline).
        /// </summary>
        public static IFileResourceRequestFactory FileResourceRequestFactory { get; set; }

        /// <summary>
        /// Makes the requests that download files from outside the platform (none offline).
        /// </summary>
        public static IExternalDownloadRequestFactory ExternalDownloadRequestFactory { get; set; }

        /// <summary>
        /// Where downloaded files are kept (none offline).
        /// </summary>
        public static IFileStore FileStore { get; set; }

        /// <summary>
        /// The text protocol (JSON).
        /// </summary>
        public static ITextProtocolSerializer ProtocolSerializer { get; set; } = new JsonTextProtocolSerializer();

        /// <summary>
        /// The SDK's log (to the Unity console).
        /// </summary>
        public static Logger Log { get; set; } = new Logger();

        #endregion
    }
}
