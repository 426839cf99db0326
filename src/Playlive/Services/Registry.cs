/*
 * Holds the services for the whole program in static properties that can be set. The serializer
 * and the logger have defaults, and PlatformURL starts at localhost. ApplicationId, the session
 * provider, the session request factory, the two download request factories and the file store
 * stay null until code assigns them.
 */
using System;
using Selrolor.Playlive.IO;
using Selrolor.Playlive.Logging;

namespace Selrolor.Playlive.Services
{
    // The defaults are the offline build's: no server, hence no request factories and no file store.
    public static class Registry
    {
        #region Constants

        public const string VersionAPI = "1.0.0-noplaylive";

        #endregion

        #region Properties

        public static string ApplicationId { get; set; }

        public static Uri PlatformURL { get; set; } = new Uri("https://localhost");

        public static ISessionProvider SessionProvider { get; set; }

        public static ISessionRequestFactory SessionRequestFactory { get; set; }

        public static IFileResourceRequestFactory FileResourceRequestFactory { get; set; }

        public static IExternalDownloadRequestFactory ExternalDownloadRequestFactory { get; set; }

        public static IFileStore FileStore { get; set; }

        public static ITextProtocolSerializer ProtocolSerializer { get; set; } = new JsonTextProtocolSerializer();

        public static Logger Log { get; set; } = new Logger();

        #endregion
    }
}
