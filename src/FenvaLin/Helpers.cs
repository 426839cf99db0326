using System;
using Selrolor.Zombicide.Loading;

namespace FenvaLin
{
    /// <summary>
    /// Loading helpers shared by the resources management
    /// </summary>
    public static class Helpers
    {
        /// <summary>
        /// Restarts the project loading so that the files are checked again instead of being taken from the cache
        /// </summary>
        public static void RestartLoadingWithoughSkippingCachedFiles()
        {
            Globals.NEED_TO_CHECK_FOR_DOWNLOAD_STATIC_DATA = true;
            ProjectRestarter.RequestRestart(new InvalidOperationException("Cached files are missing, loading is restarted"));
        }
    }
}
